/*
 * Returns its object to the pool once more than seven seconds of frame time have built up, and
 * resets the counter so a reused instance starts over.
 */
using UnityEngine;


[System.Serializable]
public class sangBleedEnd : MonoBehaviour {
	
	public	float		delay;
	public	float		acc;
		
	public	sangBleedEnd()
	{
		
	}
	
	public virtual void Awake()
	{
		acc = 0;
		delay = 7;
		
	}
	
	public virtual void reset()
	{
		acc = 0;
		delay = 7;
	}
	
	public virtual void Update()
	{
		if (acc > delay)
		{
			reset();
			PoolManager.instance.PoolObject(gameObject);
		}
		else
		acc = acc + Time.deltaTime;
	}
	
	public virtual void Main()
	{
		
	}
}
