/*
 * A projectile that moves along its own right axis at speed units per second and damages a
 * character it hits on layer 12. It destroys itself on any collision.
 */
using System;

[System.Serializable]
public class bullet : UnityEngine.MonoBehaviour
{
	public float speed;
	
	public float dmg;
	
	public virtual void Start ()
	{
		UnityEngine.Debug.Log("right " + base.transform.right);
		// When the right axis points toward negative x, the z scale is negated, which mirrors the
		// model.
		if (base.transform.right.x < 0) {
			UnityEngine.Vector3 scale = base.transform.localScale;
			scale.z = -scale.z;
			base.transform.localScale = scale;
		}
	}
	
	public virtual void Update ()
	{
		base.transform.Translate(base.transform.right * UnityEngine.Time.deltaTime * speed, UnityEngine.Space.World);
	}
	
	public virtual void OnCollisionEnter (UnityEngine.Collision hit)
	{
		// dmg is set to 12 on every hit, so this value replaces whatever the inspector held.
		dmg = 12;
		if (hit.gameObject.layer == 12) {
			character perso = hit.transform.GetComponent("character") as character;
			if (perso != null) {
				perso.doDamage(dmg);
			} else {
				UnityEngine.Debug.Log("hit object character null");
			}
		}
		UnityEngine.Object.Destroy(base.transform.gameObject);
	}
}
