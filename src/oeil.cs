/*
 * On start, pushes the rigidbody with a random local X and Y force, then destroys the object after
 * five seconds.
 */
using UnityEngine;

[System.Serializable]

public class oeil : MonoBehaviour {
	
	public virtual void Start () 
	{
		rigidbody.AddRelativeForce(Random.RandomRange(-2000, 2000),Random.RandomRange(-2000, 2000),0);
		Destroy(gameObject,5);
	}

	
	public virtual void Main () 
	{
	}
}
