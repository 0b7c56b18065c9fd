using UnityEngine;

[System.Serializable]
public class firenapalmgroundNetwork : MonoBehaviour {
	
	 public  Transform particleNapalm;// fire animation
	 private  bool instantiated=false;// to know if already instancied a fire on the ground
	 private  timer tick;// timer to know when do next damage
	  
	 [HideInInspector]
	 public Vector3 center;//center of napalm
	 public float radius;//radius of napalm
	 public float ttl;//how long it stay on the ground
	
	public virtual void Start()
	{
		tick=new timer(1);
		  
	}
	
	public virtual void Update()
	{
		Debug.DrawLine(center-new Vector3(radius/2, 0, 0), center+new Vector3(radius/2, 0, 0),Color.green);
		// The fire is lit only when this object has no children.
		if(transform.childCount==0)
		{
			if(!instantiated)
			{
				Instantiate(particleNapalm, center, Quaternion.Euler(280,180,180));//make the particle
				instantiated=true;
				// Lifetime counts from the moment the fire appears.
				Destroy(gameObject,ttl);
			}
			// Only the owning peer deals damage, so each hit lands once. Every tick deals 70 to
			// each character on the ray.
			if(networkView.isMine&&tick.isDone())
			{
			//do damage to player
			RaycastHit[] hits =Physics.RaycastAll (center-new Vector3(10+radius/2,0,0), new Vector3(1, 0, 0), radius+10, 2 << 11) ;
			for (int i =0; i<hits.Length;i++) { 
				character perso=hits[i].transform.GetComponent("character") as character;
				perso.doDamage(70);
			}
			
			tick.resetTimer();
			}
			
			tick.updateTimer(Time.deltaTime);
			
			
		}
	}
	/* RPC to set the center */
	public virtual void setCenter(Vector3 centerground) {
		// Sent to all peers, this one included, so every peer places the fire at the same spot.
		networkView.RPC("setCenterRPC", RPCMode.All,centerground);
	}
	
	[RPC]
	public virtual void setCenterRPC(Vector3 centerground){
		center=centerground;
	}

}
