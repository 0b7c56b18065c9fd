/*
 * On collision, gives this trigger's target points to the colliding object's zombiespawnbehaviour
 * through setData, and logs a message when the object has none.
 */
using UnityEngine;


[System.Serializable]
public class triggerClimb : MonoBehaviour {
		
	public	Vector3[]	targets;
	
	
	public	triggerClimb()
	{
	
	}
	
	public virtual void Start()
	{
	
	}
	
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		zombiespawnbehaviour zomb = collision.gameObject.GetComponent("zombiespawnbehaviour") as zombiespawnbehaviour;
		if (zomb == null)
			print ("zombie null");
		else
			zomb.setData(targets);
	}
	
	
	public virtual void Main()
	{
		
	}
	
}
