/*
 * Runs the title screen from mouse-button or Escape releases. Update dispatches on whichever mode
 * flag is set. Each setter toggles that screen's texts and buttons and resets its carousel index
 * to 0. The character carousel tweens perso parents between three marker objects. The level
 * carousel shows one previewlevel at a time and reads its best score from PlayerPrefs. Tapping the
 * current preview stores the chosen character in staticvar and loads scene currChooseLevel + 1.
 * Escape steps back a screen, or quits from the main screen.
 */
using System;
using UnityEngine;

/// <summary>
/// Three-step menu: main screen, then character choice, then level choice. Exactly one of menumain,
/// menuperso and menulevel is true at a time.
/// </summary>
[Serializable]
public class mainmenu : MonoBehaviour
{
	public GUIText textplay;

	public GUIText textChooseCharacter;

	public GUIText textChooseLevel;

	public GUIText textStatsLevel;

	public GUIText textLevelName;

	public GUITexture buttonright;

	public GUITexture buttonleft;

	public GUITexture choosePerso;

	public GUITexture[] previewlevel;

	public string[] levelName;

	private int currChooseLevel;

	private bool menumain;

	private bool menuperso;

	private bool menulevel;

	private int choosenPerso;

	private int currPerso;

	public GameObject[] perso;

	public GameObject posdepartslide;

	public GameObject posfinslide;

	public GameObject posfinslidegauche;

	public virtual void setMainMenu(bool isActive)
	{
		menumain = isActive;
		textplay.enabled = isActive;
	}

	/// <summary>
	/// currPerso resets to 0 on both entering and leaving, so coming back from the level screen
	/// restarts at the first character. The left button starts off because index 0 has nothing
	/// before it.
	/// </summary>
	public virtual void setMenuPerso(bool isActive)
	{
		menuperso = isActive;
		textChooseCharacter.enabled = isActive;
		buttonright.enabled = isActive;
		currPerso = 0;
		buttonleft.enabled = false;
		// Leaving hides every character. Entering shows only perso[0] and places its parent at
		// posfinslide directly, with no tween.
		if (!isActive)
		{
			foreach (GameObject p in perso)
			{
				p.renderer.enabled = isActive;
			}
		}
		else
		{
			perso[0].renderer.enabled = isActive;
			perso[0].transform.parent.localPosition = posfinslide.transform.localPosition;
		}
	}

	/// <summary>
	/// The level screen follows the same pattern as setMenuPerso. The best score key is
	/// "survivalscorelvl" plus index + 1, and -1 means nothing saved; for example, index 0 reads
	/// "survivalscorelvl1".
	/// </summary>
	public virtual void setMenuLevel(bool isActive)
	{
		menulevel = isActive;
		textChooseLevel.enabled = isActive;
		textStatsLevel.enabled = isActive;
		textLevelName.enabled = isActive;
		buttonright.enabled = isActive;
		currChooseLevel = 0;
		buttonleft.enabled = false;
		int bestScore;
		if (!isActive)
		{
			foreach (GUITexture preview in previewlevel)
			{
				preview.enabled = isActive;
			}
		}
		else
		{
			previewlevel[0].enabled = isActive;
			bestScore = PlayerPrefs.GetInt("survivalscorelvl" + (1 + currChooseLevel), -1);
			textLevelName.text = levelName[currChooseLevel];
			if (bestScore != -1)
			{
				textStatsLevel.text = string.Format("Best Score: {0}", bestScore);
			}
			else
			{
				textStatsLevel.text = "Best Score: no record";
			}
		}
	}

	public virtual void Start()
	{
		setMainMenu(true);
	}

	public virtual void Update()
	{
		// Either release enters the branch, so Escape is checked again inside to tell it apart
		// from a click.
		if (Input.GetKeyUp("mouse 0") || Input.GetKeyUp(KeyCode.Escape))
		{
			if (menumain)
			{
				// The flags are tested with else-if, so the newly opened screen handles input from
				// the next frame.
				if (textplay.HitTest(Input.mousePosition))
				{
					setMainMenu(false);
					setMenuPerso(true);
				}
				if (Input.GetKeyUp(KeyCode.Escape))
				{
					Application.Quit();
				}
			}
			else if (menuperso)
			{
				if (Input.GetKeyUp(KeyCode.Escape))
				{
					setMenuPerso(false);
					setMainMenu(true);
				}
				else
				{
					// Selecting a character commits currPerso and moves on to the level screen.
					if (choosePerso.HitTest(Input.mousePosition))
					{
						choosenPerso = currPerso;
						setMenuPerso(false);
						setMenuLevel(true);
					}
					// Stepping right disables the button at the last index; with 3 characters that
					// happens when currPerso becomes 2. The outgoing character tweens to
					// posfinslidegauche, and the incoming one is placed at posdepartslide, cleared
					// of leftover tweens, then slid to posfinslide in 1 s. Positions are local
					// because of islocal.
					if (buttonright.enabled && buttonright.HitTest(Input.mousePosition))
					{
						Debug.Log("hiht button right");
						currPerso++;
						if (currPerso + 1 == perso.Length)
						{
							buttonright.enabled = false;
						}
						buttonleft.enabled = true;
						perso[currPerso].renderer.enabled = true;
						iTween.MoveTo(perso[currPerso - 1].transform.parent.gameObject, iTween.Hash("position", posfinslidegauche.transform.localPosition, "islocal", true, "time", 1));
						perso[currPerso].transform.parent.localPosition = posdepartslide.transform.localPosition;
						iTween.Stop(perso[currPerso].transform.parent.gameObject, true);
						iTween.MoveTo(perso[currPerso].transform.parent.gameObject, iTween.Hash("position", posfinslide.transform.localPosition, "islocal", true, "time", 1));
					}
					// Stepping left mirrors the right step on currPerso + 1. It uses the same
					// markers, so characters enter from posdepartslide in both directions.
					if (buttonleft.enabled && buttonleft.HitTest(Input.mousePosition))
					{
						Debug.Log("hiht button left");
						currPerso--;
						if (currPerso == 0)
						{
							buttonleft.enabled = false;
						}
						buttonright.enabled = true;
						perso[currPerso].renderer.enabled = true;
						iTween.MoveTo(perso[currPerso + 1].transform.parent.gameObject, iTween.Hash("position", posfinslidegauche.transform.localPosition, "islocal", true, "time", 1));
						perso[currPerso].transform.parent.localPosition = posdepartslide.transform.localPosition;
						iTween.Stop(perso[currPerso].transform.parent.gameObject, true);
						iTween.MoveTo(perso[currPerso].transform.parent.gameObject, iTween.Hash("position", posfinslide.transform.localPosition, "islocal", true, "time", 1));
					}
				}
			}
			else if (menulevel)
			{
				if (Input.GetKeyUp(KeyCode.Escape))
				{
					setMenuLevel(false);
					setMenuPerso(true);
				}
				else
				{
					// Preview index 0 loads scene 1, and so on. staticvar.choosenPerso is static,
					// so the next scene can read it after the load.
					if (previewlevel[currChooseLevel].HitTest(Input.mousePosition))
					{
						staticvar.choosenPerso = choosenPerso;
						Application.LoadLevel(currChooseLevel + 1);
					}
					if (buttonright.enabled && buttonright.HitTest(Input.mousePosition))
					{
						Debug.Log("hiht button right");
						currChooseLevel++;
						// With 3 previews, the right button is disabled once index 2 is reached.
						if (currChooseLevel + 1 == previewlevel.Length)
						{
							buttonright.enabled = false;
						}
						buttonleft.enabled = true;
						previewlevel[currChooseLevel - 1].enabled = false;
						previewlevel[currChooseLevel].enabled = true;
						// The incoming preview is nudged 1 unit right of where it sits, then
						// tweened to the screen centre (0.5, 0.5) over 1 s. A preview that was
						// shown before therefore re-enters from x 1.5.
						Vector3 previewPos = previewlevel[currChooseLevel].transform.position;
						previewPos.x = previewlevel[currChooseLevel].transform.position.x + 1f;
						previewlevel[currChooseLevel].transform.position = previewPos;
						iTween.MoveTo(previewlevel[currChooseLevel].gameObject, new Vector3(0.5f, 0.5f, 0), 1f);
						// The level name and best score are refreshed the same way setMenuLevel
						// fills them.
						int bestScore = PlayerPrefs.GetInt("survivalscorelvl" + (1 + currChooseLevel), -1);
						textLevelName.text = levelName[currChooseLevel];
						if (bestScore != -1)
						{
							textStatsLevel.text = string.Format("Best Score: {0}", bestScore);
						}
						else
						{
							textStatsLevel.text = "Best Score: no record";
						}
					}
					// Stepping left hides preview currChooseLevel + 1, and the incoming preview
					// still enters from the right.
					if (buttonleft.enabled && buttonleft.HitTest(Input.mousePosition))
					{
						Debug.Log("hiht button left");
						currChooseLevel--;
						if (currChooseLevel == 0)
						{
							buttonleft.enabled = false;
						}
						buttonright.enabled = true;
						previewlevel[currChooseLevel + 1].enabled = false;
						previewlevel[currChooseLevel].enabled = true;
						Vector3 previewPos = previewlevel[currChooseLevel].transform.position;
						previewPos.x = previewlevel[currChooseLevel].transform.position.x + 1f;
						previewlevel[currChooseLevel].transform.position = previewPos;
						iTween.MoveTo(previewlevel[currChooseLevel].gameObject, new Vector3(0.5f, 0.5f, 0), 1f);
						int bestScore = PlayerPrefs.GetInt("survivalscorelvl" + (1 + currChooseLevel), -1);
						textLevelName.text = levelName[currChooseLevel];
						if (bestScore != -1)
						{
							textStatsLevel.text = string.Format("Best Score: {0}", bestScore);
						}
						else
						{
							textStatsLevel.text = "Best Score: no record";
						}
					}
				}
			}
		}
	}
}
