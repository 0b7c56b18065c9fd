/*
 * Ramps this renderer's material alpha over speed seconds: from 1 to 0 when fadein is true, and
 * from 0 to 1 otherwise. It then disables itself and its renderer. Either reset overload restarts
 * the ramp.
 */
using System;

[System.Serializable]
public class fade : UnityEngine.MonoBehaviour
{
	public float speed;
	
	public float acc;
	
	public bool fadein;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		if (fadein) {
			UnityEngine.Color color = base.renderer.material.color;
			color.a = 1 - UnityEngine.Mathf.Clamp(acc / speed, 0.0F, 1.0F);
			base.renderer.material.color = color;
		} else {
			UnityEngine.Color color = base.renderer.material.color;
			color.a = UnityEngine.Mathf.Clamp(acc / speed, 0.0F, 1.0F);
			base.renderer.material.color = color;
		}
		// Both directions end by hiding the renderer.
		if (acc > speed) {
			base.enabled = false;
			base.renderer.enabled = false;
		}
		acc += UnityEngine.Time.deltaTime;
	}
	
	public virtual void reset (bool fadein)
	{
		this.fadein = fadein;
		base.enabled = true;
		base.renderer.enabled = true;
		// Clearing acc restarts the ramp. Example: with speed 2 and fadein true, alpha is 0.75
		// after 0.5 s.
		acc = 0;
	}
	
	public virtual void reset (bool fadein, float speed)
	{
		this.fadein = fadein;
		base.enabled = true;
		base.renderer.enabled = true;
		this.speed = speed;
		acc = 0;
	}
}
