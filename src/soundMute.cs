/*
 * On wake, logs the music setting and mutes this object's audio source when music is turned off.
 */
using UnityEngine;


[System.Serializable]
public class soundMute : MonoBehaviour {
	
	
	public	soundMute()
	{
		
	}
	
	public virtual void Awake()
	{
		
		print("music " + staticvar.hasMusic);
		if (!staticvar.hasMusic)
		audio.mute = true;
		
	}
	
	public virtual void Main()
	{
		
	}
}
