/*
 * Runs a pause overlay that works through enabling and disabling its GameObject. OnEnable stops
 * game time and slides both buttons from startx to endx, and OnDisable restores time. Because
 * timeScale is 0 while paused, every tween passes ignoretimescale and the coroutine polls
 * realtimeSinceStartup instead of using WaitForSeconds. A touched button blinks, then either loads
 * scene 0 or resumes. Resuming re-enables ScreenTouchSolo, hides planepause and deactivates this
 * object, which fires OnDisable.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class guipause : MonoBehaviour
{
	public GUITexture boutonresume;

	public GUITexture boutonmenu;

	private bool flickering;

	private bool endswitchmenu;

	public AudioSource bip;

	public virtual void Start()
	{
	}

	public virtual void OnEnable()
	{
		// With timeScale 0, WaitForSeconds and time-scaled tweens would stall, which is why
		// everything below runs on real time.
		Time.timeScale = 0f;
		menuboutonvar menubtvar = boutonmenu.GetComponent("menuboutonvar") as menuboutonvar;
		float endx = menubtvar.endx;
		Vector3 pos = boutonmenu.transform.position;
		pos.x = menubtvar.startx;
		boutonmenu.transform.position = pos;
		Debug.Log("bouton menu " + endx + " " + boutonmenu.transform.position.x);
		// Stopping first cancels any tween left on the button from an earlier pause, such as the
		// 10 s slide-out, so it cannot fight the new slide-in.
		iTween.Stop(boutonmenu.gameObject);
		iTween.MoveTo(boutonmenu.gameObject, iTween.Hash("position", new Vector3(endx, boutonmenu.transform.position.y, boutonmenu.transform.position.z), "ignoretimescale", true, "time", 2));
		menubtvar = boutonresume.GetComponent("menuboutonvar") as menuboutonvar;
		endx = menubtvar.endx;
		pos = boutonresume.transform.position;
		pos.x = menubtvar.startx;
		boutonresume.transform.position = pos;
		iTween.Stop(boutonresume.gameObject);
		iTween.MoveTo(boutonresume.gameObject, iTween.Hash("position", new Vector3(endx, boutonresume.transform.position.y, boutonresume.transform.position.z), "ignoretimescale", true, "time", 2));
	}

	public virtual void OnDisable()
	{
		// OnDisable runs whenever the object is deactivated, so time resumes even when something
		// other than the resume button hides the overlay.
		Time.timeScale = 1f;
		iTween.Stop(boutonmenu.gameObject);
		iTween.Stop(boutonresume.gameObject);
	}

	public virtual void Update()
	{
		if (!flickering)
		{
			int touchCount = Input.touchCount;
			for (int i = 0; i < touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				// coroutineMenu sets flickering before its first yield, so re-checking it here
				// ignores a second touch that ends in the same frame.
				if (touch.phase == TouchPhase.Ended && !flickering)
				{
					menuboutonvar menubtvar = null;
					if (boutonmenu.HitTest(touch.position))
					{
						StartCoroutine(coroutineMenu(boutonmenu));
						menubtvar = boutonresume.GetComponent("menuboutonvar") as menuboutonvar;
						iTween.MoveTo(menubtvar.gameObject, iTween.Hash("position", new Vector3(menubtvar.startx, menubtvar.transform.position.y, 0f), "ignoretimescale", true, "time", 10));
					}
					else if (boutonresume.HitTest(touch.position))
					{
						StartCoroutine(coroutineMenu(boutonresume));
						menubtvar = boutonmenu.GetComponent("menuboutonvar") as menuboutonvar;
						iTween.MoveTo(menubtvar.gameObject, iTween.Hash("position", new Vector3(menubtvar.startx, menubtvar.transform.position.y, 0f), "ignoretimescale", true, "time", 10));
					}
				}
			}
		}
	}

	/// <summary>
	/// The real-time blink takes 0.3 s, followed by a 1 s pause, before the action runs.
	/// </summary>
	public virtual IEnumerator coroutineMenu(GUITexture bouton)
	{
		flickering = true;
		menuboutonvar menubtvar = bouton.GetComponent("menuboutonvar") as menuboutonvar;
		Texture textureclignote = menubtvar.textureClignote;
		Texture texturenormal = menubtvar.textureNormal;
		iTween.MoveTo(menubtvar.gameObject, iTween.Hash("position", new Vector3(menubtvar.startx, menubtvar.transform.position.y, 0f), "ignoretimescale", true, "time", 10));
		if (staticvar.hasSound)
		{
			bip.Play();
		}
		for (int i = 0; i < 2; i++)
		{
			bouton.texture = textureclignote;
			// yield return 0 waits one frame; the loop polls unscaled time because scaled time is
			// frozen.
			float pauseEndTime = Time.realtimeSinceStartup + 0.1f;
			while (Time.realtimeSinceStartup < pauseEndTime)
			{
				yield return 0;
			}
			bouton.texture = texturenormal;
			pauseEndTime = Time.realtimeSinceStartup + 0.05f;
			while (Time.realtimeSinceStartup < pauseEndTime)
			{
				yield return 0;
			}
		}
		float pauseEndTime2 = Time.realtimeSinceStartup + 1f;
		while (Time.realtimeSinceStartup < pauseEndTime2)
		{
			yield return 0;
		}
		flickering = false;
		endswitchmenu = true;
		if (bouton == boutonmenu)
		{
			// timeScale is global and outlives the scene load, so it is reset before leaving.
			Time.timeScale = 1f;
			Application.LoadLevel(0);
		}
		else
		{
			// GameObject.Find returns null if no object named "GUI" or "planepause" exists, so
			// resuming needs both in the scene.
			ScreenTouchSolo screentouch = GameObject.Find("GUI").GetComponent("ScreenTouchSolo") as ScreenTouchSolo;
			screentouch.enabled = true;
			Time.timeScale = 1f;
			GameObject.Find("planepause").renderer.enabled = false;
			gameObject.SetActiveRecursively(false);
		}
	}
}
