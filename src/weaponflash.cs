/*
 * Shows a muzzle flash for a given duration. fire starts a new flash only after the previous one
 * has timed out, while reset restarts it every time. Each start mirrors the flash by flipping the
 * sign of its y scale. Update runs only while the component is enabled; once the timer passes its
 * timeout, it hides the renderer and disables the component.
 */
using UnityEngine;


[System.Serializable]
public class weaponflash : MonoBehaviour {
	
	public	timer			timer;
	
	
	public	weaponflash()
	{
		
	}
	
	public virtual void Start()
	{
		// A timeout of 100 starts the timer already done (acc 101), so the first call to fire
		// always succeeds.
		timer = new timer(100f);
		enabled = false;
		renderer.enabled = false;
	}
	
	
	public virtual void fire(float duration)
	{
		if (timer.isDone())
		{
			enabled = true;
			renderer.enabled = true;
			timer.resetTimer();
			timer.setTimeout(duration);
			Vector3 scale = transform.localScale;
			scale.y = scale.y*(-1);
			transform.localScale = scale;
		}
	}
	
	
	public virtual void reset(float duration)
	{
		enabled = true;
		renderer.enabled = true;
		timer.resetTimer();
		timer.setTimeout(duration);
		Vector3 scale = transform.localScale;
		scale.y = scale.y*(-1);
		transform.localScale = scale;
	}
	
	
	
	public virtual void Update()
	{
		timer.updateTimer(Time.deltaTime);
		if (timer.isDone())
		{
			enabled = false;
			renderer.enabled = false;
		}
	}
	
	public virtual void Main()
	{
		
	}
}
