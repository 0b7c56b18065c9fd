/*
 * Shows a blood burst briefly, then drips a few pooled sang3 drops before returning itself to the
 * pool. The renderer stays visible for delay (0.5 s) and is then hidden. Every bleeddelay (0.2 s)
 * one drop is taken from the pool, until bleednumber (3) have been placed. If follow is set, the
 * effect tracks that transform each frame, one unit nearer the camera on z. reset must run before
 * pooling, so that a reused instance starts its timers and counters from zero.
 */
using UnityEngine;


[System.Serializable]
public class sangBleedDebut : MonoBehaviour {
	
	public	float		delay;
	public	float		acc;
	
	public	int			bleednumber;
	public	float		bleeddelay;
	public	float		accbleed;
	public	bool		finish;
	public	int			cpt;
	
	
	public	Transform		follow;
	
	public	bool		stopbleeding;
	
	public	sangBleedDebut()
	{
		
	}
	
	public virtual void Awake()
	{
		acc = 0;
		delay = 0.5f;
		bleeddelay = 0.2f;
		bleednumber = 3;
		cpt = 0;
		// Starting above bleeddelay makes the first Update spawn a drop at once, without waiting
		// 0.2 s.
		accbleed = bleeddelay + 1;
		finish = false;
		stopbleeding = false;
		follow = null;
		
	}
	
	public virtual void reset()
	{
		acc = 0;
		delay = 0.5f;
		bleeddelay = 0.2f;
		bleednumber = 3;
		cpt = 0;
		accbleed = bleeddelay + 1;
		finish = false;
		renderer.enabled = true;
		if (follow != null)
		{
			// The followed object is destroyed along with the effect, not just released.
			Destroy(follow.gameObject);
			
		}
		 
		follow = null;
		
		stopbleeding = false;
	}
	
	public virtual void stopBleeding()
	{
		stopbleeding = true;
		reset();
		PoolManager.instance.PoolObject(gameObject);
	}
	
	public virtual void Update()
	{
		if (follow != null)
		transform.position = follow.position - new Vector3(0, 0, 1);
		if (!finish)
		{
			if (acc > delay)
			{
				finish = true;
				renderer.enabled = false;
			}
			acc = acc + Time.deltaTime;
		}
		if (accbleed > bleeddelay)
		{
			accbleed = 0;
			if (cpt < bleednumber)
			{
				GameObject b = PoolManager.instance.GetObjectForType("sang3", true);
				if (b != null)
				{
					// The integer overload of Random.Range excludes the upper bound, so the z
					// offset is one of -3 to 2.
					b.transform.position = transform.position + new Vector3(0, 3, Random.Range(-3, 3));
					cpt = cpt + 1;
				}
				else
				{
					// An empty pool ends the effect early rather than retrying on the next tick.
					reset();
					PoolManager.instance.PoolObject(gameObject);
				}
			}
			else
			{
				reset();
				PoolManager.instance.PoolObject(gameObject);
			}
		}
		else
		accbleed = accbleed + Time.deltaTime;
	}
	
	public virtual void Main()
	{
		
	}
}
