/*
 * Launches the object with a randomized sideways push, a downward force and spin, and on its first
 * collision releases its children and destroys itself.
 */
using System;
using System.Linq;

[System.Serializable]
public class firenapalm : UnityEngine.MonoBehaviour
{
	public float speed;
	
	public virtual void Start ()
	{
		// The sideways force is speed shifted by a random amount of up to 100 either way, while
		// the downward push is fixed.
		base.rigidbody.AddForce(speed + UnityEngine.Random.RandomRange(-100, 100), -500, 0);
		base.rigidbody.AddTorque(0, 0, 500);
	}
	
	public virtual void OnCollisionEnter (UnityEngine.Collision hit)
	{
		// Children are unparented before the destroy so they outlive this object.
		foreach (UnityEngine.Transform t in base.transform.Cast<UnityEngine.Transform>().ToArray()) {
			t.parent = null;
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
