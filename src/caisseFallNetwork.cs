using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class caisseFallNetwork : MonoBehaviour
{
	//the  type of the gun
	public  int type;
	public   List<caisseListenerNetwork>listeListener;
	public  bool isBonus=false;
	private  bool wasPicked=false;
	public  caisseFallNetwork()
	{
		listeListener=new List<caisseListenerNetwork>();
	}
	/*make the caisse drop*/
	public virtual void Update()
	{
		// Falls 10 units per second until the first collision disables Update.
		transform.Translate(0, -10*Time.deltaTime, 0);
	}
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		enabled=false;
	}
	
	
	/* method that return the type of caisse */
	public virtual int getType()
	{
		return type;
	}
	
	/*add listenintg object to the weapon*/
	public virtual void addListening(caisseListenerNetwork listening)
	{
		listeListener.Add(listening);
	}
	
	/// <summary>
	/// Runs on the client whose claim was granted and applies the weapon or bonus to the static
	/// player.
	/// </summary>
	public virtual void pickedup()
	{
		/* recupération de l'arme*/
		if(isBonus==false)
			playerStateNetwork.player.switchWeapon(getType());
		else
		{
			switch(getType())
			{
			case 1://medkit
				playerStateNetwork.player.regen(50);
			break;
			case 2://damage
				playerStateNetwork.player.bonusDamageAdd();
			break;
			default:
			break;
			}
	    }
		
		 //notify other object that listen to this weapon
		foreach(caisseListenerNetwork listens in listeListener)
		{
			listens.caissePickedUp(this);
		}
		// Already told: OnDestroy, which follows, does not tell them again.
		listeListener.Clear();
	}
	
	public virtual void  askForCaisse() {
		networkView.RPC("askForCaisseRPC", RPCMode.Server);
	}
	
	
	[RPC]
	public virtual void askForCaisseRPC(NetworkMessageInfo info) {
		// The server answers with the state before this request and then marks the crate taken.
		// Only the first asker gets false, and every later asker gets true.
		networkView.RPC("responseCaisseRPC", info.sender,wasPicked);
		if(!wasPicked)
		{
			wasPicked=true;
			
			
		}
	}
	
	[RPC]
	public virtual void responseCaisseRPC(bool wasPicked) {
		// This is the server's answer carried in the parameter, not the local field.
		if(!wasPicked)
		{
			pickedup();
			Network.Destroy(gameObject);
		}
	}
	
	/* call when destroyed, notify observers that object was destroyed*/
	public virtual void OnDestroy()
	{
		//notify other object that listen to this weapon
		foreach(caisseListenerNetwork listens in listeListener)
		{
			listens.caissePickedUp(this);
		}
	}
}
