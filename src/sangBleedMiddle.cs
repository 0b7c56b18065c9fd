/*
 * Moves a blood drop down at 30 units per second until it either hits something or its five-second
 * timer ends, then returns it to the pool. On collision it places a pooled sang2 object at the
 * first contact point, facing into the surface, and pulls it one unit back along its forward axis.
 */
using UnityEngine;



[System.Serializable]
public class sangBleedMiddle : MonoBehaviour {
	
	public	float		speed;
	
	//Timer
	public	float		ttl;
	public	timer		timer;
	
	
	public	sangBleedMiddle()
	{
		
	}
	
	public virtual void Awake()
	{
		speed = 30;
		ttl = 5;
		
		//Timer
		timer = new timer(ttl, false);
		
	}
	
	public virtual void Update()
	{
		transform.Translate(new Vector3(0, -speed, 0) * Time.deltaTime);
		if (timer.isDone())
		{
			timer.resetTimer();
			PoolManager.instance.PoolObject(gameObject);
		}
		
		//Timer update
		timer.updateTimer(Time.deltaTime);
	}
	
	public virtual void OnCollisionEnter(Collision hit)
	{
		timer.resetTimer();
		GameObject b = PoolManager.instance.GetObjectForType("sang2", true);
		if (b != null)
		{
			b.transform.position = hit.contacts[0].point;
			b.transform.forward = -hit.contacts[0].normal;
			b.transform.Translate(0, 0, -1);
		}
		PoolManager.instance.PoolObject(gameObject);
	}
	
	public virtual void Main()
	{
		
	}
}
