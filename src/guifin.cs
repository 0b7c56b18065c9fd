/*
 * The end-of-level screen. setStats writes five prepared strings into its text fields. Update
 * watches touches, loading scene 0 on the menu button or reloading the current level on the replay
 * button.
 */
using System;

[System.Serializable]
public class guifin : UnityEngine.MonoBehaviour
{
	public UnityEngine.GUITexture boutonreplay;
	
	public UnityEngine.GUITexture boutonmenu;
	
	public UnityEngine.GUIText textkill;
	
	public UnityEngine.GUIText textcombokill;
	
	public UnityEngine.GUIText texttime;
	
	public UnityEngine.GUIText textscore;
	
	public UnityEngine.GUIText textbestscore;
	
	public virtual void Start ()
	{
	}
	
	public virtual void setStats (string nbkill, string nbcombokill, string time, string score, string bestScore)
	{
		textkill.text = nbkill;
		textcombokill.text = nbcombokill;
		texttime.text = time;
		textscore.text = score;
		textbestscore.text = bestScore;
	}
	
	public virtual void Update ()
	{
		int touchCount = UnityEngine.Input.touchCount;
		for (int i = 0; i < touchCount; i++) {
			UnityEngine.Touch t = UnityEngine.Input.GetTouch(i);
			// Only touches in the Ended phase count, so a button acts on release. The menu button
			// is tested first when both buttons overlap.
			if (t.phase == UnityEngine.TouchPhase.Ended) {
				if (boutonmenu.HitTest(t.position)) {
					UnityEngine.Application.LoadLevel(0);
				} else {
					if (boutonreplay.HitTest(t.position)) {
						UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
					}
				}
			}
		}
	}
}
