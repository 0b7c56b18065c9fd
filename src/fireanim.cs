/*
 * Flips the object's x scale every speed seconds, mirroring it back and forth.
 */
using System;

[System.Serializable]
public class fireanim : UnityEngine.MonoBehaviour
{
	public timer timer;
	
	public float speed;
	
	public virtual void Start ()
	{
		// The timer is built here, so speed must be set before Start runs.
		this.timer = new timer(speed);
	}
	
	public virtual void Update ()
	{
		if (this.timer.isDone()) {
			UnityEngine.Vector3 scale = base.transform.localScale;
			scale.x = scale.x * -1;
			base.transform.localScale = scale;
			this.timer.resetTimer();
		}
		this.timer.updateTimer(UnityEngine.Time.deltaTime);
	}
}
