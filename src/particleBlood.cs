/*
 * Stores this object's particle system in a public static field, and logs a message when none is
 * found.
 */
using UnityEngine;

[System.Serializable]
public class particleBlood : MonoBehaviour
{

		[System.NonSerialized]public static ParticleSystem instance;

	public virtual void Start ()
	{
			instance = transform.particleSystem;
			if(instance==null)Debug.Log("singleton particule null");
	}
}
