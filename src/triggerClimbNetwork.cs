/*
 * A networked version of the climb trigger. At start it destroys itself on every instance that is
 * not the server, so only the server passes climb targets to a colliding
 * zombiespawnbehaviourNetwork through setData.
 */
using UnityEngine;


[System.Serializable]
public class triggerClimbNetwork : MonoBehaviour {
	
	public	Vector3[]	targets;
	
	
	public	triggerClimbNetwork()
	{
		
	}
	
	public virtual void Start()
	{
		if (!staticvar.isServer)
			Destroy(gameObject);
	}
	
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		zombiespawnbehaviourNetwork zomb = collision.gameObject.GetComponent("zombiespawnbehaviourNetwork") as zombiespawnbehaviourNetwork;
		if (zomb == null)
			print ("zombie null");
		else
			zomb.setData(targets);
	}
	
	
	public virtual void Main()
	{
		
	}
}
