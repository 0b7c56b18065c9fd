/*
 * A napalm area centred 5 units above the player's perso child, measured at start. Once the object
 * has no children, it spawns the napalm particles once and schedules its own destruction after ttl
 * seconds. Every second it then deals 70 damage to each hit on layer mask 4096.
 */
using System;

[System.Serializable]
public class firenapalmground : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform particleNapalm;
	
	private bool instantiated;
	
	private timer tick;
	
	private UnityEngine.Vector3 center;
	
	public float radius;
	
	public float ttl;
	
	public virtual void Start ()
	{
		tick = new timer(1.0F);
		center = playerState.player.transform.FindChild("perso").position + new UnityEngine.Vector3(0, 5, 0);
	}
	
	public virtual void Update ()
	{
		UnityEngine.Debug.DrawLine(center - new UnityEngine.Vector3(radius / 2, 0, 0), center + new UnityEngine.Vector3(radius / 2, 0, 0), UnityEngine.Color.green);
		if (base.transform.childCount == 0) {
			if (!instantiated) {
				UnityEngine.Object.Instantiate(particleNapalm, center, UnityEngine.Quaternion.Euler(280, 180, 180));
				instantiated = true;
				UnityEngine.Object.Destroy(base.gameObject, ttl);
			}
			if (tick.isDone()) {
				// The ray starts radius/2 plus 10 units left of center and runs radius plus 10
				// units, so it ends radius/2 right of center.
				foreach (UnityEngine.RaycastHit hit in UnityEngine.Physics.RaycastAll(center - new UnityEngine.Vector3(10 + radius / 2, 0, 0), new UnityEngine.Vector3(1, 0, 0), radius + 10, 4096)) {
					character perso = hit.transform.GetComponent("character") as character;
					perso.doDamage(70.0F);
				}
				tick.resetTimer();
			}
			tick.updateTimer(UnityEngine.Time.deltaTime);
		}
	}
}
