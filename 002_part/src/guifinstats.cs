using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// End-of-round screen: slides the buttons and stat lines in, then handles replay, return to menu
/// and score submission.
/// </summary>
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

	/// <summary>
	/// Each button is moved off-screen first and tweened back to the x it had in the scene, so the
	/// scene layout sets where it settles. Stat texts are only parked at x 1.5 here; the coroutine
	/// slides them in later.
	/// </summary>
	public virtual void Start()
	{
		float a = boutonmenu.transform.position.x;
		float num = -0.5f;
		Vector3 vector = boutonmenu.transform.position;
		vector.x = num;
		Vector3 x = vector;
		boutonmenu.transform.position = x;
		iTween.MoveTo(boutonmenu.gameObject, new Vector3(a, boutonmenu.transform.position.y, boutonmenu.transform.position.z), 2f);
		a = boutonreplay.transform.position.x;
		float num2 = 1.5f;
		Vector3 vector2 = boutonreplay.transform.position;
		vector2.x = num2;
		Vector3 x2 = vector2;
		boutonreplay.transform.position = x2;
		iTween.MoveTo(boutonreplay.gameObject, new Vector3(a, boutonreplay.transform.position.y, boutonreplay.transform.position.z), 2f);
		a = boutonsubmit.transform.position.x;
		float num3 = -0.5f;
		Vector3 vector3 = boutonsubmit.transform.position;
		vector3.x = num3;
		Vector3 x3 = vector3;
		boutonsubmit.transform.position = x3;
		iTween.MoveTo(boutonsubmit.gameObject, new Vector3(a, boutonsubmit.transform.position.y, boutonsubmit.transform.position.z), 2f);
		float num4 = 1.5f;
		Vector3 vector4 = textkill.transform.position;
		vector4.x = num4;
		Vector3 x4 = vector4;
		textkill.transform.position = x4;
		float num5 = 1.5f;
		Vector3 vector5 = textcombokill.transform.position;
		vector5.x = num5;
		Vector3 x5 = vector5;
		textcombokill.transform.position = x5;
		float num6 = 1.5f;
		Vector3 vector6 = texttime.transform.position;
		vector6.x = num6;
		Vector3 x6 = vector6;
		texttime.transform.position = x6;
		float num7 = 1.5f;
		Vector3 vector7 = textscore.transform.position;
		vector7.x = num7;
		Vector3 x7 = vector7;
		textscore.transform.position = x7;
		// Stat lines slide in one per second, after a one-second delay, in the order kill, combo,
		// time, score.
		StartCoroutine(animationtextCoroutine());
	}

	/// <summary>
	/// A non-empty bestScore means a new record, which shows the high-score badge; pass an empty
	/// string to hide it.
	/// </summary>
	public virtual void setStats(string nbkill, string nbcombokill, string time, string score, string bestScore)
	{
		textkill.text = nbkill;
		textcombokill.text = nbcombokill;
		texttime.text = time;
		textscore.text = score;
		textbestscore.text = bestScore;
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
	/// Restarts the text from x 1.5 so each slide-in is the same length, then moves it to
	/// aligntextx over 2 seconds.
	/// </summary>
	public virtual void moveText(GameObject texte)
	{
		float x = aligntextx;
		Vector3 vector = texte.transform.position;
		vector.x = 1.5f;
		Vector3 x2 = vector;
		texte.transform.position = x2;
		iTween.MoveTo(texte, new Vector3(x, texte.transform.position.y, texte.transform.position.z), 2f);
		if (staticvar.hasSound)
		{
			son.Play();
		}
	}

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
		// While a button is flashing, every touch is ignored, so a second tap cannot start a
		// second scene load.
		if (!flickering)
		{
			int num = Input.touchCount;
			int num2 = 0;
			while (num2 < num)
			{
				Touch touch = Input.GetTouch(num2);
				if (touch.phase == TouchPhase.Ended)
				{
					if (boutonmenu.HitTest(touch.position))
					{
						// The buttons that were not chosen slide back to their startx; submit
						// leaves the others in place so the player can still replay or go to the
						// menu.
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
				num2++;
			}
		}
	}

	public virtual void movebutton(GUITexture bouton)
	{
		menuboutonvar menuboutonvar = bouton.GetComponent("menuboutonvar") as menuboutonvar;
		iTween.MoveTo(menuboutonvar.gameObject, new Vector3(menuboutonvar.startx, menuboutonvar.transform.position.y, 0f), 10f);
	}

	/// <summary>
	/// Flashes the button twice for 0.15 s each, waits 2 seconds, then acts. This uses scaled time,
	/// so it assumes timeScale is not zero here.
	/// </summary>
	public virtual IEnumerator coroutineMenu(GUITexture bouton)
	{
		flickering = true;
		menuboutonvar menubtvar = bouton.GetComponent("menuboutonvar") as menuboutonvar;
		Texture textureclignote = menubtvar.textureClignote;
		Texture texturenormal = menubtvar.textureNormal;
		// Submit stays where it is; the other buttons slide out to startx over 10 seconds while
		// the flash plays.
		if (bouton != boutonsubmit)
		{
			iTween.MoveTo(menubtvar.gameObject, new Vector3(menubtvar.startx, menubtvar.transform.position.y, 0f), 10f);
		}
		if (staticvar.hasSound)
		{
			bip.Play();
		}
		int i = 0;
		while (i < 2)
		{
			bouton.texture = textureclignote;
			yield return new WaitForSeconds(0.1f);
			bouton.texture = texturenormal;
			yield return new WaitForSeconds(0.05f);
			i++;
		}
		yield return new WaitForSeconds(2f);
		flickering = false;
		endswitchmenu = true;
		// Level 0 is the main menu; replay reloads the current scene.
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
			string text = null;
			int loadedLevel = Application.loadedLevel;
			// Each game scene index has its own leaderboard key. Scenes other than 1 to 3 submit
			// with a null key.
			if (loadedLevel == 1)
			{
				text = "fiG";
			}
			else if (loadedLevel == 2)
			{
				text = "fg4";
			}
			else if (loadedLevel == 3)
			{
				text = "f8M";
			}
			HeyzapLib.submitScore(textscore.text, textscore.text + " points", text);
		}
	}
}
