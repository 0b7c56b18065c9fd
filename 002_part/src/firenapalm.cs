using System;

[System.Serializable]
public class firenapalm : UnityEngine.MonoBehaviour
{
	public float speed;
	
	public virtual void Start ()
	{
		((UnityEngine.Rigidbody)(base.transform as UnityEngine.Component).rigidbody).AddForce((speed + UnityEngine.Random.RandomRange(-100, 100)), -500, 0);
		((UnityEngine.Rigidbody)(base.transform as UnityEngine.Component).rigidbody).AddTorque(0, 0, 500);
	}
	
	public virtual void OnCollisionEnter (UnityEngine.Collision hit)
	{
		// Children are unparented before the destroy so they outlive this object.
		foreach (object child in System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<object>((base.transform as UnityEngine.Component).transform))) {
			UnityEngine.Transform t = ((UnityEngine.Transform)(child as UnityEngine.Transform));
			t.parent = null;
		}
		UnityEngine.Object.Destroy((base.transform as UnityEngine.Component).gameObject);
	}
}
