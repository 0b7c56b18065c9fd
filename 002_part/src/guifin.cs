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
	
	/// <summary>
	/// Strings are shown as given. An empty bestScore leaves that label blank.
	/// </summary>
	public virtual void setStats (string nbkill, string nbcombokill, string time, string score, string bestScore)
	{
		((UnityEngine.GUIText)textkill).text = nbkill;
		((UnityEngine.GUIText)textcombokill).text = nbcombokill;
		((UnityEngine.GUIText)texttime).text = time;
		((UnityEngine.GUIText)textscore).text = score;
		((UnityEngine.GUIText)textbestscore).text = bestScore;
	}
	
	/// <summary>
	/// Only touches that end count, so buttons fire when the finger lifts. Menu is tested first, so
	/// a touch over both loads scene 0. Replay reloads the current scene index.
	/// </summary>
	public virtual void Update ()
	{
		int i = UnityEngine.Input.touchCount;
		for (int j = 0; (j < i); j++) {
			UnityEngine.Touch t = UnityEngine.Input.GetTouch(j);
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
