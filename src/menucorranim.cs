/*
 * Slows this object's idle animation clip to a tenth of normal speed.
 */
using UnityEngine;

[System.Serializable]
public class menucorranim : MonoBehaviour {
	public virtual void  Start () {
		this.animation["idle"].speed = 0.1F;
	}
	
}
