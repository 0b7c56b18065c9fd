/*
 * At start, runs a coroutine that blinks the GUI texture maxtick times. Each blink shows
 * textureclignote for delayShow seconds, then texturenormal for delayBetween seconds; the defaults
 * give two 1.5-second cycles.
 */
using System;
using System.Collections;

[System.Serializable]
public class guiTimedSwitch : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture texturenormal;
	
	public UnityEngine.Texture textureclignote;
	
	private timer timer;
	
	private timer timerShow;
	
	public float delayBetween;
	
	public float delayShow;
	
	public int maxtick;
	
	private int currtick;
	
	private bool cango;
	
	private bool flickering;
	
	public guiTimedSwitch ()
	{
		delayBetween = 0.5F;
		delayShow = 1.0F;
		maxtick = 2;
		cango = true;
	}
	
	public virtual void Start ()
	{
		this.timer = new timer(delayBetween, true);
		timerShow = new timer(delayShow);
		StartCoroutine(switchtexturecoroutine());
	}
	
	public virtual IEnumerator switchtexturecoroutine ()
	{
		// With maxtick at 0 or below the loop body never runs, so the texture is never changed.
		for (int i = 0; i < maxtick; i++) {
			base.guiTexture.texture = textureclignote;
			yield return new UnityEngine.WaitForSeconds(delayShow);
			base.guiTexture.texture = texturenormal;
			yield return new UnityEngine.WaitForSeconds(delayBetween);
		}
		cango = true;
	}
}
