/*
 * On the server, builds a Java plugin object from the current Android activity and two numbers,
 * and calls its stop on destroy. On clients, the GameObject destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class landiscovery : MonoBehaviour {
  
  	
  	private  AndroidJavaObject plugin;
  	
	public virtual void Start() {
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        if(staticvar.isServer)
        {
        	Debug.Log("creating udpserver");
        	plugin = new AndroidJavaObject("com.galvarex.battletank.ServerUdp", activity, 24000, 1);
        }else
      	{
      		Debug.Log("destroying udpserver");
      		Destroy(gameObject);
      	}
        
  }
	
	public virtual void OnDestroy()
	{
		// The plugin only exists on the server, so stop is only called there.
		if(staticvar.isServer)
		{
		  Debug.Log("destroy landiscovery");
       	  plugin.Call("stop");	
		}
      			
	}
}
