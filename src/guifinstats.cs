/*
 * Runs the end-of-round results screen. Start pushes the three buttons off screen and tweens them
 * back to their scene positions. It parks the four stat texts off to the right, and
 * animationtextCoroutine then slides them in one by one. setStats fills the texts from the caller.
 * Update watches for finished touches, and a hit starts coroutineMenu, which blinks the button and
 * then leaves the scene or submits the score. The flickering flag stops further touches from being
 * handled while that coroutine runs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class guifinstats : MonoBehaviour
{
	public GUITexture boutonreplay;

	public GUITexture boutonmenu;

	public GUITexture boutonsubmit;

	public GUIText textkill;

	public GUIText textcombokill;

	public GUIText texttime;

	public GUIText textscore;

	public GUIText textbestscore;

	public GUITexture newhighscore;

	public float aligntextx;

	public AudioSource son;

	private bool flickering;

	private bool endswitchmenu;

	public AudioSource bip;

	public virtual void Start()
	{
		// GUITexture positions are viewport units (0 to 1 across the screen), so the scene-placed
		// x is kept as the slide target, and x -0.5 or 1.5 puts the button just off the left or
		// right edge.
		float scenex = boutonmenu.transform.position.x;
		Vector3 pos = boutonmenu.transform.position;
		pos.x = -0.5f;
		boutonmenu.transform.position = pos;
		iTween.MoveTo(boutonmenu.gameObject, new Vector3(scenex, boutonmenu.transform.position.y, boutonmenu.transform.position.z), 2f);
		scenex = boutonreplay.transform.position.x;
		pos = boutonreplay.transform.position;
		pos.x = 1.5f;
		boutonreplay.transform.position = pos;
		iTween.MoveTo(boutonreplay.gameObject, new Vector3(scenex, boutonreplay.transform.position.y, boutonreplay.transform.position.z), 2f);
		scenex = boutonsubmit.transform.position.x;
		pos = boutonsubmit.transform.position;
		pos.x = -0.5f;
		boutonsubmit.transform.position = pos;
		iTween.MoveTo(boutonsubmit.gameObject, new Vector3(scenex, boutonsubmit.transform.position.y, boutonsubmit.transform.position.z), 2f);
		// The texts are only parked here; moveText sets x to 1.5 again before tweening each one
		// in.
		pos = textkill.transform.position;
		pos.x = 1.5f;
		textkill.transform.position = pos;
		pos = textcombokill.transform.position;
		pos.x = 1.5f;
		textcombokill.transform.position = pos;
		pos = texttime.transform.position;
		pos.x = 1.5f;
		texttime.transform.position = pos;
		pos = textscore.transform.position;
		pos.x = 1.5f;
		textscore.transform.position = pos;
		StartCoroutine(animationtextCoroutine());
	}

	public virtual void setStats(string nbkill, string nbcombokill, string time, string score, string bestScore)
	{
		textkill.text = nbkill;
		textcombokill.text = nbcombokill;
		texttime.text = time;
		textscore.text = score;
		textbestscore.text = bestScore;
		// A non-empty bestScore string shows the new-highscore badge, and an empty one hides it.
		if (textbestscore.text != string.Empty)
		{
			newhighscore.enabled = true;
		}
		else
		{
			newhighscore.enabled = false;
		}
	}

	/// <summary>
	/// Restarts the text from x 1.5 whatever its current place is, then tweens it to the shared
	/// aligntextx column over 2 seconds. The sound plays once per text.
	/// </summary>
	public virtual void moveText(GameObject texte)
	{
		Vector3 pos = texte.transform.position;
		pos.x = 1.5f;
		texte.transform.position = pos;
		iTween.MoveTo(texte, new Vector3(aligntextx, texte.transform.position.y, texte.transform.position.z), 2f);
		if (staticvar.hasSound)
		{
			son.Play();
		}
	}

	/// <summary>
	/// The texts start at 1, 2, 3 and 4 seconds after Start. Each slide lasts 2 seconds, so they
	/// overlap, and the score text lands about 6 seconds in.
	/// </summary>
	public virtual IEnumerator animationtextCoroutine()
	{
		yield return new WaitForSeconds(1f);
		moveText(textkill.gameObject);
		yield return new WaitForSeconds(1f);
		moveText(textcombokill.gameObject);
		yield return new WaitForSeconds(1f);
		moveText(texttime.gameObject);
		yield return new WaitForSeconds(1f);
		moveText(textscore.gameObject);
	}

	public virtual void Update()
	{
		if (!flickering)
		{
			int touchCount = Input.touchCount;
			for (int i = 0; i < touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (touch.phase == TouchPhase.Ended)
				{
					// The else-if chain lets one touch trigger at most one button. Menu and replay
					// send the other two buttons back out, while submit leaves them in place.
					if (boutonmenu.HitTest(touch.position))
					{
						StartCoroutine(coroutineMenu(boutonmenu));
						movebutton(boutonreplay);
						movebutton(boutonsubmit);
					}
					else if (boutonreplay.HitTest(touch.position))
					{
						StartCoroutine(coroutineMenu(boutonreplay));
						movebutton(boutonmenu);
						movebutton(boutonsubmit);
					}
					else if (boutonsubmit.HitTest(touch.position))
					{
						StartCoroutine(coroutineMenu(boutonsubmit));
					}
				}
			}
		}
	}

	public virtual void movebutton(GUITexture bouton)
	{
		// GetComponent by name plus the as-cast gives null if the button lacks a menuboutonvar, so
		// the next line would throw.
		menuboutonvar menubtvar = bouton.GetComponent("menuboutonvar") as menuboutonvar;
		iTween.MoveTo(menubtvar.gameObject, new Vector3(menubtvar.startx, menubtvar.transform.position.y, 0f), 10f);
	}

	/// <summary>
	/// The blink is two cycles of 0.1 s alternate texture and 0.05 s normal, 0.3 s in all, followed
	/// by a 2 s wait. The chosen action runs about 2.3 s after the touch.
	/// </summary>
	public virtual IEnumerator coroutineMenu(GUITexture bouton)
	{
		flickering = true;
		menuboutonvar menubtvar = bouton.GetComponent("menuboutonvar") as menuboutonvar;
		Texture textureclignote = menubtvar.textureClignote;
		Texture texturenormal = menubtvar.textureNormal;
		// The submit button stays on screen, while menu and replay slide out to their startx over
		// 10 seconds.
		if (bouton != boutonsubmit)
		{
			iTween.MoveTo(menubtvar.gameObject, new Vector3(menubtvar.startx, menubtvar.transform.position.y, 0f), 10f);
		}
		if (staticvar.hasSound)
		{
			bip.Play();
		}
		for (int i = 0; i < 2; i++)
		{
			bouton.texture = textureclignote;
			yield return new WaitForSeconds(0.1f);
			bouton.texture = texturenormal;
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(2f);
		flickering = false;
		endswitchmenu = true;
		if (bouton == boutonmenu)
		{
			Application.LoadLevel(0);
		}
		else if (bouton == boutonreplay)
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		else
		{
			// The leaderboard id depends on the loaded scene index 1, 2 or 3. Any other index
			// passes null. The score text is sent twice, once bare and once with " points"
			// appended.
			string leaderboard = null;
			int loadedLevel = Application.loadedLevel;
			if (loadedLevel == 1)
			{
				leaderboard = "fiG";
			}
			else if (loadedLevel == 2)
			{
				leaderboard = "fg4";
			}
			else if (loadedLevel == 3)
			{
				leaderboard = "f8M";
			}
			HeyzapLib.submitScore(textscore.text, textscore.text + " points", leaderboard);
		}
	}
}
