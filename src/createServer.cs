/*
 * Starts networking from staticvar settings: a server allowing four connections, or a client
 * connection. Each side spawns its own prefabsniper once the connection is ready, and the client
 * then tells mapmanagerNetwork it is ready.
 */
using UnityEngine;

[System.Serializable]
public class createServer : MonoBehaviour {
 
	
	public Transform prefabsniper;
	
	public  int nbOfPlayer=2;
	
	public virtual void Start() {
		if(staticvar.isServer)
			Network.InitializeServer(4, staticvar.portServer, false);
		else
			Network.Connect(staticvar.ipConnect, staticvar.portServer); 	
	}
	
	public virtual void OnServerInitialized()
	{
		Network.Instantiate(prefabsniper, transform.position, transform.rotation, 0);
		staticvar.hasServerLoaded=true;
	}
	
	// At the server
	public virtual void OnPlayerConnected(NetworkPlayer player) {
		Debug.Log("Player connected from "+player.ipAddress+":"+player.port+" "+Network.connections.Length);
		// The connection count does not include the server, so with nbOfPlayer at 2 this logs when
		// the first client joins.
		if(Network.connections.Length == (nbOfPlayer-1))
			Debug.Log("game can start "+Network.connections.Length);
	}
	
	// At the server
	public virtual void OnPlayerDisconnected(NetworkPlayer player) {
	  Debug.Log("Clean up after player " + player);
	  // Buffered RPCs and the objects the player spawned are removed, so later joiners do not
	  // receive them.
	  Network.RemoveRPCs(player);
	  Network.DestroyPlayerObjects(player);
	  
	}
	
	// At the client
	public virtual void OnConnectedToServer() {
	  Debug.Log("Connected to server");
	  Network.Instantiate(prefabsniper, transform.position, transform.rotation, 0);
	  mapmanagerNetwork.instance.clientIsReady(); 
	}
	
	// At the client
	public virtual void OnFailedToConnect(NetworkConnectionError error) {
	  Debug.Log("Could not connect to server: " + error);
	  Application.LoadLevel(0);
	}
	
	public virtual void OnDestroy()
	{
		Network.Disconnect();
	}
}
