/*
 * Once at start, on screens taller than min pixels, shifts the local position by xadd and yadd,
 * adding yadd again above 700 pixels. Example: height 800 with min 480 moves y by twice yadd.
 */
using System;

[System.Serializable]
public class guiAdjustScreen : UnityEngine.MonoBehaviour
{
	public int min;
	
	public float xadd;
	
	public float yadd;
	
	public virtual void Start ()
	{
		if (UnityEngine.Screen.height > min) {
			UnityEngine.Vector3 position = base.transform.localPosition;
			position.x = position.x + xadd;
			base.transform.localPosition = position;
			position = base.transform.localPosition;
			position.y = position.y + yadd;
			base.transform.localPosition = position;
			if (UnityEngine.Screen.height > 700) {
				position = base.transform.localPosition;
				position.y = position.y + yadd;
				base.transform.localPosition = position;
			}
		}
	}
}
