/*
 * Holds an integer crate type; Start does nothing.
 */
using System;

[System.Serializable]
public class caisse : UnityEngine.MonoBehaviour
{
	public int type;
	
	public virtual void Start ()
	{
	}
}
