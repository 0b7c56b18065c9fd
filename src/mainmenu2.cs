/*
 * Drives a layered menu: main, options, mode, character, level and LAN screens, with one boolean
 * flag per screen deciding which block of Update runs. Each setX(bool) method shows or hides one
 * screen, most of them by snapping buttons to one end of their menuboutonvar startx/endx range and
 * tweening them to the other with iTween. Presses on the main and mode screens start
 * coroutineMenu, which flickers the button and then sets endswitchmenu; the next Update reads
 * whichmenu to pick the following screen. Settings and selections reach later scenes through
 * staticvar fields and Application.LoadLevel.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class mainmenu2 : MonoBehaviour {
	public GUITexture textSolo;
	
	public GUITexture textOption;
	
	public GUITexture textMulti;
	
	public GUITexture textHeyzap;
	
	public GUITexture textHeyzapLeaderboard;
	
	public GUITexture textSon;
	
	public GUITexture textMusic;
	
	public GUITexture textSurvival;
	
	public GUITexture textResistance;
	
	public GUITexture textTranzit;
	
	public GUIText textChooseCharacter;
	
	public GUIText textChooseLevel;
	
	public GUIText textStatsLevel;
	
	public GUIText textLevelName;
	
	public GUITexture buttonright;
	
	public GUITexture buttonleft;
	
	public GUITexture choosePerso;
	
	/// <summary>
	/// Level preview images, one per selectable level; index i loads scene 1 + i and reads the
	/// PlayerPrefs key survivalscorelvl(i + 1). levelName is indexed in parallel, so it needs at
	/// least as many entries.
	/// </summary>
	public GUITexture[] previewlevel;
	
	public string[] levelName;
	
	/// <summary>
	/// Index into previewlevel and levelName of the level on show; the arrow buttons' enabled state
	/// keeps it between 0 and previewlevel.Length - 1.
	/// </summary>
	private int currChooseLevel;
	
	/// <summary>
	/// Screen flags. Update checks them in the order mainmenu, menulan, menulanjoin, menuoption,
	/// menumode, menuperso, menulevel and handles only the first one set, so a flag left on shadows
	/// every screen after it.
	/// </summary>
	private bool mainmenu;
	
	private bool menuperso;
	
	private bool menulevel;
	
	private bool menumode;
	
	private bool menuoption;
	
	private bool menulan;
	
	private bool menulanjoin;
	
	/// <summary>
	/// Character index confirmed on the character screen, copied to staticvar.choosenPerso when a
	/// level loads.
	/// </summary>
	private int choosenPerso;
	
	/// <summary>
	/// Character under the slider, from 0 to perso.Length - 1; each step moves the slider 70 local
	/// units.
	/// </summary>
	private int currPerso;
	
	public GameObject[] perso;
	
	public GameObject posdepartslide;
	
	public GameObject posfinslide;
	
	public GameObject posfinslidegauche;
	
	public Renderer backgroundchooseperso;
	
	/// <summary>
	/// True while coroutineMenu runs; the main and mode screens ignore all input meanwhile, so a
	/// second press can't start another flicker.
	/// </summary>
	private bool flickering;
	
	/// <summary>
	/// Set by coroutineMenu when the flicker ends, then cleared by Update on the main or mode
	/// screen as it switches to the screen whichmenu names.
	/// </summary>
	private bool endswitchmenu;
	
	/// <summary>
	/// Target of a pending switch: on the main screen 1 is options, 2 is mode, 3 is LAN; on the
	/// mode screen 1 is the character screen.
	/// </summary>
	private int whichmenu;
	
	public AudioSource bip;
	
	public GameObject slider;
	
	/// <summary>
	/// Slider's local position at Start, restored whenever the character screen opens or closes.
	/// </summary>
	private Vector3 posinislider;
	
	/// <summary>
	/// End point of the slider's current tween, used as the base for the next 70-unit step.
	/// </summary>
	private Vector3 nextposonslider;
	
	public GUIText textLanJoin;
	
	public GUIText textLanCreate;
	
	public string ipToConnect;
	
	public GUIStyle guiStyle;
	
	public GUIText textLanJoinHelp;
	
	public GUIText textLanJoinGo;
	
	private AndroidJavaClass unityPlayer;
	
	private AndroidJavaObject activity;
	
	private AndroidJavaObject plugin;
	
	/// <summary>
	/// Set once a discovered server address has been copied into ipToConnect, so later polls don't
	/// overwrite what the user typed.
	/// </summary>
	private bool hasputip;
	
	public mainmenu2() {
		this.nextposonslider = new Vector3(0, 0, 0);
		// This address stays in the text field until the user edits it or the join screen reports
		// a found server.
		this.ipToConnect = "192.168.0.1";
	}
	
	/// <summary>
	/// Records the slider's home position before any screen moves it, opens the main screen, and
	/// fetches the current Android activity that setMenuLanJoin hands to its plugin.
	/// </summary>
	public virtual void  Start () {
		Debug.Log("starting main menu 2");
		this.posinislider = this.slider.transform.localPosition;
		this.nextposonslider = this.slider.transform.localPosition;
		this.setMainMenu(true);
		this.unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		this.activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		this.hasputip = false;
	}
	
	/// <summary>
	/// Shows or hides the main screen. Showing snaps each of the three buttons to its startx and
	/// tweens it to endx over 2 seconds; hiding runs the same slide in reverse. The three buttons
	/// stay enabled and only move, while the textHeyzap pair is switched by enabled.
	/// </summary>
	public virtual void  setMainMenu ( bool isActive  )  {
		this.mainmenu = isActive;
		Debug.Log("set main menu " + isActive);
		menuboutonvar m = null;
		this.textHeyzap.enabled = isActive;
		this.textHeyzapLeaderboard.enabled = isActive;
		if (isActive) {
			m = ((menuboutonvar)this.textSolo.GetComponent("menuboutonvar") );
			Vector3 soloPos = m.transform.position;
			soloPos.x = m.startx;
			m.transform.position = soloPos;
			// The tween target keeps the current y and sets z to 0, so only the horizontal slide
			// animates.
			iTween.MoveTo(m.gameObject, new Vector3(m.endx, m.transform.position.y, 0), 2);
			m = ((menuboutonvar)this.textMulti.GetComponent("menuboutonvar") );
			Vector3 multiPos = m.transform.position;
			multiPos.x = m.startx;
			m.transform.position = multiPos;
			iTween.MoveTo(m.gameObject, new Vector3(m.endx, m.transform.position.y, 0), 2);
			m = ((menuboutonvar)this.textOption.GetComponent("menuboutonvar") );
			Vector3 optionPos = m.transform.position;
			optionPos.x = m.startx;
			m.transform.position = optionPos;
			iTween.MoveTo(m.gameObject, new Vector3(m.endx, m.transform.position.y, 0), 2);
		}
		else {
			m = ((menuboutonvar)this.textSolo.GetComponent("menuboutonvar") );
			Vector3 soloPos = m.transform.position;
			soloPos.x = m.endx;
			m.transform.position = soloPos;
			iTween.MoveTo(m.gameObject, new Vector3(m.startx, m.transform.position.y, 0), 2);
			m = ((menuboutonvar)this.textMulti.GetComponent("menuboutonvar") );
			Vector3 multiPos = m.transform.position;
			multiPos.x = m.endx;
			m.transform.position = multiPos;
			iTween.MoveTo(m.gameObject, new Vector3(m.startx, m.transform.position.y, 0), 2);
			m = ((menuboutonvar)this.textOption.GetComponent("menuboutonvar") );
			Vector3 optionPos = m.transform.position;
			optionPos.x = m.endx;
			m.transform.position = optionPos;
			iTween.MoveTo(m.gameObject, new Vector3(m.startx, m.transform.position.y, 0), 2);
		}
	}
	
	/// <summary>
	/// Opening clears hasputip and creates a new Android plugin object from the activity plus fixed
	/// numeric and boolean arguments; closing calls stop on the last plugin created. Update polls
	/// this plugin each frame while menulanjoin is set.
	/// </summary>
	public virtual void  setMenuLanJoin ( bool isActive  )  {
		this.menulanjoin = isActive;
		this.textLanJoinHelp.enabled = isActive;
		this.textLanJoinGo.enabled = isActive;
		if (isActive) {
			this.hasputip = false;
			Debug.Log("creating udpclient");
			this.plugin = new AndroidJavaObject("com.galvarex.battletank.ClientUdp", this.activity, 24000, true);
		}
		else {
			// The plugin is null if the join screen was never opened, so closing then has nothing
			// to stop.
			if (this.plugin == null) {
			}
			else {
				this.plugin.Call("stop");
			}
		}
	}
	
	/// <summary>
	/// Plain show/hide of the two LAN choice labels, with no animation.
	/// </summary>
	public virtual void  setMenuLan ( bool isActive  )  {
		this.menulan = isActive;
		this.textLanJoin.enabled = isActive;
		this.textLanCreate.enabled = isActive;
	}
	
	/// <summary>
	/// Slides the sound and music buttons in or out like setMainMenu and, in both directions, sets
	/// each texture from staticvar: textureNormal when the setting is on, textureClignote when off.
	/// Only the showing path also syncs the mute state of this object's AudioSource with
	/// staticvar.hasMusic.
	/// </summary>
	public virtual void  setMenuOption ( bool isActive  )  {
		this.menuoption = isActive;
		Debug.Log("set setMenuOption " + isActive);
		menuboutonvar m = null;
		if (isActive) {
			m = ((menuboutonvar)this.textSon.GetComponent("menuboutonvar") );
			Vector3 sonPos = m.transform.position;
			sonPos.x = m.startx;
			m.transform.position = sonPos;
			iTween.MoveTo(m.gameObject, new Vector3(m.endx, m.transform.position.y, 0), 2);
			if (staticvar.hasSound) {
				this.textSon.texture = m.textureNormal;
			}
			else {
				this.textSon.texture = m.textureClignote;
			}
			m = ((menuboutonvar)this.textMusic.GetComponent("menuboutonvar") );
			Vector3 musicPos = m.transform.position;
			musicPos.x = m.startx;
			m.transform.position = musicPos;
			iTween.MoveTo(m.gameObject, new Vector3(m.endx, m.transform.position.y, 0), 2);
			if (staticvar.hasMusic) {
				this.textMusic.texture = m.textureNormal;
				(this.GetComponent(typeof(AudioSource)) as AudioSource).audio.mute = false;
			}
			else {
				this.textMusic.texture = m.textureClignote;
				(this.GetComponent(typeof(AudioSource)) as AudioSource).audio.mute = true;
			}
		}
		else {
			m = ((menuboutonvar)this.textSon.GetComponent("menuboutonvar") );
			Vector3 sonPos = m.transform.position;
			sonPos.x = m.endx;
			m.transform.position = sonPos;
			iTween.MoveTo(m.gameObject, new Vector3(m.startx, m.transform.position.y, 0), 2);
			if (staticvar.hasSound) {
				this.textSon.texture = m.textureNormal;
			}
			else {
				this.textSon.texture = m.textureClignote;
			}
			m = ((menuboutonvar)this.textMusic.GetComponent("menuboutonvar") );
			Vector3 musicPos = m.transform.position;
			musicPos.x = m.endx;
			m.transform.position = musicPos;
			iTween.MoveTo(m.gameObject, new Vector3(m.startx, m.transform.position.y, 0), 2);
			if (staticvar.hasMusic) {
				this.textMusic.texture = m.textureNormal;
			}
			else {
				this.textMusic.texture = m.textureClignote;
			}
		}
	}
	
	/// <summary>
	/// Resets to the first character and the slider's home position on both open and close, so
	/// reopening always starts at index 0. The left arrow is hidden because index 0 has nothing to
	/// its left; the right arrow follows isActive. Characters and every object tagged menuarme are
	/// shown or hidden together.
	/// </summary>
	public virtual void  setMenuPerso ( bool isActive  )  {
		this.menuperso = isActive;
		this.textChooseCharacter.enabled = isActive;
		this.buttonright.enabled = isActive;
		this.currPerso = 0;
		this.buttonleft.enabled = false;
		this.backgroundchooseperso.enabled = isActive;
		this.slider.transform.localPosition = this.posinislider;
		this.nextposonslider = this.slider.transform.localPosition;
		{
			GameObject[] persos = this.perso;
			for (int i = 0; i < persos.Length; i++) {
				GameObject p = persos[i];
				p.renderer.enabled = isActive;
			}
		}
		{
			// Looked up by tag on each call rather than cached, so the set is whatever carries the
			// tag at that moment.
			GameObject[] armes = GameObject.FindGameObjectsWithTag("menuarme");
			for (int i = 0; i < armes.Length; i++) {
				GameObject arme = armes[i];
				arme.renderer.enabled = isActive;
			}
		}
	}
	
	/// <summary>
	/// Resets to level 0 on both open and close. Opening shows only the first preview and fills the
	/// name and best-score labels; closing hides every preview, since any one of them may be the
	/// one on show.
	/// </summary>
	public virtual void  setMenuLevel ( bool isActive  )  {
		this.menulevel = isActive;
		this.textChooseLevel.enabled = isActive;
		this.textStatsLevel.enabled = isActive;
		this.textLevelName.enabled = isActive;
		this.buttonright.enabled = isActive;
		this.currChooseLevel = 0;
		this.buttonleft.enabled = false;
		if (isActive) {
			this.previewlevel[0].enabled = isActive;
			// PlayerPrefs keys are 1-based: level index 0 reads survivalscorelvl1. The default -1
			// marks a level with no saved score, shown as "no record".
			int bestScore = PlayerPrefs.GetInt("survivalscorelvl" + (1 + this.currChooseLevel), -1);
			this.textLevelName.text = this.levelName[this.currChooseLevel];
			if (bestScore != -1) this.textStatsLevel.text = String.Format("Best Score: {0}", bestScore);
			else this.textStatsLevel.text = "Best Score: no record";
		}
		else {
			{
				GUITexture[] previews = this.previewlevel;
				for (int i = 0; i < previews.Length; i++) {
					GUITexture preview = previews[i];
					preview.enabled = isActive;
				}
			}
		}
	}
	
	/// <summary>
	/// Same slide-in/slide-out pattern as setMainMenu for the three mode buttons; Update only
	/// reacts to clicks on textSurvival.
	/// </summary>
	public virtual void  setMenuMode ( bool isActive  )  {
		this.menumode = isActive;
		Debug.Log("set setMenuOption " + isActive);
		menuboutonvar m = null;
		if (isActive) {
			m = ((menuboutonvar)this.textSurvival.GetComponent("menuboutonvar") );
			Vector3 survivalPos = m.transform.position;
			survivalPos.x = m.startx;
			m.transform.position = survivalPos;
			iTween.MoveTo(m.gameObject, new Vector3(m.endx, m.transform.position.y, 0), 2);
			m = ((menuboutonvar)this.textResistance.GetComponent("menuboutonvar") );
			Vector3 resistancePos = m.transform.position;
			resistancePos.x = m.startx;
			m.transform.position = resistancePos;
			iTween.MoveTo(m.gameObject, new Vector3(m.endx, m.transform.position.y, 0), 2);
			m = ((menuboutonvar)this.textTranzit.GetComponent("menuboutonvar") );
			Vector3 tranzitPos = m.transform.position;
			tranzitPos.x = m.startx;
			m.transform.position = tranzitPos;
			iTween.MoveTo(m.gameObject, new Vector3(m.endx, m.transform.position.y, 0), 2);
		}
		else {
			m = ((menuboutonvar)this.textSurvival.GetComponent("menuboutonvar") );
			Vector3 survivalPos = m.transform.position;
			survivalPos.x = m.endx;
			m.transform.position = survivalPos;
			iTween.MoveTo(m.gameObject, new Vector3(m.startx, m.transform.position.y, 0), 2);
			m = ((menuboutonvar)this.textResistance.GetComponent("menuboutonvar") );
			Vector3 resistancePos = m.transform.position;
			resistancePos.x = m.endx;
			m.transform.position = resistancePos;
			iTween.MoveTo(m.gameObject, new Vector3(m.startx, m.transform.position.y, 0), 2);
			m = ((menuboutonvar)this.textTranzit.GetComponent("menuboutonvar") );
			Vector3 tranzitPos = m.transform.position;
			tranzitPos.x = m.endx;
			m.transform.position = tranzitPos;
			iTween.MoveTo(m.gameObject, new Vector3(m.startx, m.transform.position.y, 0), 2);
		}
	}
	
	/// <summary>
	/// Draws the editable address field only on the join screen: 300 by 60 pixels, centred
	/// horizontally, top edge a quarter of the screen height down (on an 800-pixel-high screen, y =
	/// 400 - 200 = 200), input capped at 15 characters.
	/// </summary>
	public virtual void  OnGUI () {
		if (this.menulanjoin) this.ipToConnect = GUI.TextField(new Rect(Screen.width / 2 - 150, Screen.height / 2 - 0.25f * Screen.height, 300, 60), this.ipToConnect, 15, this.guiStyle);
	}
	
	/// <summary>
	/// Polls the join plugin each frame, then handles input for the one active screen. Escape on
	/// each submenu steps back one screen; on the main screen it quits the application.
	/// </summary>
	public virtual void  Update () {
		if (this.menulanjoin) {
			if (this.plugin == null) {
			}
			else {
				// A null result counts as nothing found yet; the first non-null value replaces the
				// typed address once, after which hasputip blocks further overwrites.
				string officialaddr = plugin.Call<string>("getFirst");
				if (officialaddr != null && !this.hasputip) {
					Debug.Log("found ok data: " + this.plugin.Call<string>("getFirstData"));
					this.ipToConnect = officialaddr;
					this.hasputip = true;
					this.textLanJoinHelp.text = "Connect to:(found server,you can connect to it)";
				}
			}
		}
		if (this.mainmenu) {
			// Runs on the frame after coroutineMenu finishes, so the screen changes only once the
			// flicker has played out.
			if (this.endswitchmenu) {
				this.endswitchmenu = false;
				this.setMainMenu(false);
				int nextMenu = this.whichmenu;
				if (nextMenu == 1) {
					this.setMenuOption(true);
				}
				else {
					if (nextMenu == 2) {
						this.setMenuMode(true);
					}
					else {
						if (nextMenu == 3) {
							this.setMenuLan(true);
						}
					}
				}
			}
			else {
				// While a button flickers, all input on this screen, Escape included, is ignored.
				if (this.flickering) {
				}
				else {
					if (Input.GetKeyUp(KeyCode.Escape)) {
						Application.Quit();
					}
					else {
						// GetKeyUp fires on release, so a click counts when the button or touch is
						// lifted.
						if (Input.GetKeyUp("mouse 0")) {
							if (this.textSolo.HitTest(Input.mousePosition)) {
								this.endswitchmenu = false;
								this.whichmenu = 2;
								this.StartCoroutine(this.coroutineMenu(this.textSolo));
							}
							if (this.textMulti.HitTest(Input.mousePosition)) {
								this.whichmenu = 3;
								this.StartCoroutine(this.coroutineMenu(this.textMulti));
							}
							if (this.textOption.HitTest(Input.mousePosition)) {
								this.endswitchmenu = false;
								this.whichmenu = 1;
								this.StartCoroutine(this.coroutineMenu(this.textOption));
							}
							// The enabled check limits these two to the times setMainMenu has them
							// shown.
							if (this.textHeyzap.HitTest(Input.mousePosition) && this.textHeyzap.enabled) {
								HeyzapLib.checkin();
							}
							if (this.textHeyzapLeaderboard.HitTest(Input.mousePosition) && this.textHeyzapLeaderboard.enabled) {
								HeyzapLib.showLeaderboards();
							}
						}
					}
				}
			}
		}
		else {
			if (this.menulan) {
				if (Input.GetKeyUp(KeyCode.Escape)) {
					this.setMenuLan(false);
					this.setMainMenu(true);
				}
				else {
					if (Input.GetKeyUp("mouse 0")) {
						if (this.textLanJoin.HitTest(Input.mousePosition)) {
							// staticvar.isServer tells the scene loaded next which side of the LAN
							// game to run; creating loads scene 2 at once, joining first opens the
							// address screen.
							staticvar.isServer = false;
							this.setMenuLan(false);
							this.setMenuLanJoin(true);
						}
						if (this.textLanCreate.HitTest(Input.mousePosition)) {
							staticvar.isServer = true;
							Application.LoadLevel(2);
						}
					}
				}
			}
			else {
				if (this.menulanjoin) {
					if (Input.GetKeyUp(KeyCode.Escape)) {
						this.setMenuLanJoin(false);
						this.setMenuLan(true);
					}
					else {
						// The confirmed address goes to staticvar.ipConnect, and
						// setMenuLanJoin(false) stops the plugin before scene 2 loads.
						if (Input.GetKeyUp("mouse 0") && this.textLanJoinGo.HitTest(Input.mousePosition)) {
							staticvar.isServer = false;
							staticvar.ipConnect = this.ipToConnect;
							this.setMenuLanJoin(false);
							Application.LoadLevel(2);
						}
					}
				}
				else {
					if (this.menuoption) {
						if (Input.GetKeyUp(KeyCode.Escape)) {
							this.setMenuOption(false);
							this.setMainMenu(true);
						}
						else {
							if (Input.GetKeyUp("mouse 0")) {
								menuboutonvar m = null;
								if (this.textSon.HitTest(Input.mousePosition)) {
									m = ((menuboutonvar)this.textSon.GetComponent("menuboutonvar") );
									// The current texture is the toggle state: textureNormal means
									// on, so a click flips it to textureClignote and turns the
									// setting off, and the reverse.
									if (this.textSon.texture == m.textureNormal) {
										this.textSon.texture = m.textureClignote;
										staticvar.hasSound = false;
									}
									else {
										this.textSon.texture = m.textureNormal;
										staticvar.hasSound = true;
									}
								}
								if (this.textMusic.HitTest(Input.mousePosition)) {
									m = ((menuboutonvar)this.textMusic.GetComponent("menuboutonvar") );
									if (this.textMusic.texture == m.textureNormal) {
										this.textMusic.texture = m.textureClignote;
										staticvar.hasMusic = false;
										(this.GetComponent(typeof(AudioSource)) as AudioSource).audio.mute = true;
									}
									else {
										this.textMusic.texture = m.textureNormal;
										staticvar.hasMusic = true;
										(this.GetComponent(typeof(AudioSource)) as AudioSource).audio.mute = false;
									}
								}
							}
						}
					}
					else {
						if (this.menumode) {
							// Only whichmenu 1, the character screen, leads anywhere from here;
							// the mode screen is hidden either way.
							if (this.endswitchmenu) {
								this.endswitchmenu = false;
								this.setMenuMode(false);
								int nextMenu = this.whichmenu;
								if (nextMenu == 1) {
									this.setMenuPerso(true);
								}
							}
							else {
								if (this.flickering) {
								}
								else {
									if (Input.GetKeyUp(KeyCode.Escape)) {
										this.setMenuMode(false);
										this.setMainMenu(true);
									}
									else {
										if (Input.GetKeyUp("mouse 0") && this.textSurvival.HitTest(Input.mousePosition)) {
											menuboutonvar m = ((menuboutonvar)this.textSurvival.GetComponent("menuboutonvar") );
											// StartCoroutine runs coroutineMenu only up to its
											// first yield now and endswitchmenu is set after the
											// flicker, so assigning whichmenu after this call is
											// still in time.
											this.StartCoroutine(this.coroutineMenu(this.textSurvival));
											this.endswitchmenu = false;
											this.whichmenu = 1;
										}
									}
								}
							}
						}
						else {
							if (this.menuperso) {
								if (Input.GetKeyUp(KeyCode.Escape)) {
									this.setMenuPerso(false);
									this.setMenuMode(true);
								}
								else {
									if (Input.GetKeyUp("mouse 0")) {
										if (this.choosePerso.HitTest(Input.mousePosition)) {
											// choosenPerso keeps the pick because
											// setMenuPerso(false) resets currPerso to 0.
											this.choosenPerso = this.currPerso;
											this.setMenuPerso(false);
											this.setMenuLevel(true);
										}
										// Moving right shifts the slider 70 units left to bring
										// the next character into view; with 3 characters, two
										// presses bring currPerso to 2, 1 + 2 == 3, and the right
										// arrow is hidden.
										if (this.buttonright.HitTest(Input.mousePosition) && this.buttonright.enabled) {
											Debug.Log("hiht button right");
											this.currPerso++;
											if (1 + this.currPerso == this.perso.Length) this.buttonright.enabled = false;
											this.buttonleft.enabled = true;
											// Snapping to the previous target first ends any
											// running tween at once, so the slider always lands on
											// a whole 70-unit step from its home position.
											this.slider.transform.localPosition = this.nextposonslider;
											this.nextposonslider = this.slider.transform.localPosition - new Vector3(70, 0, 0);
											iTween.MoveTo(this.slider, iTween.Hash("position", this.nextposonslider, "islocal", true, "time", 1));
										}
										if (this.buttonleft.HitTest(Input.mousePosition) && this.buttonleft.enabled) {
											Debug.Log("hiht button left");
											this.currPerso--;
											if (this.currPerso == 0) this.buttonleft.enabled = false;
											this.buttonright.enabled = true;
											this.slider.transform.localPosition = this.nextposonslider;
											this.nextposonslider = this.slider.transform.localPosition + new Vector3(70, 0, 0);
											iTween.MoveTo(this.slider, iTween.Hash("position", this.nextposonslider, "islocal", true, "time", 1));
										}
									}
								}
							}
							else {
								if (this.menulevel) {
									if (Input.GetKeyUp(KeyCode.Escape)) {
										this.setMenuLevel(false);
										this.setMenuPerso(true);
									}
									else {
										if (Input.GetKeyUp("mouse 0")) {
											// Clicking the preview on show loads scene 1 + index,
											// so level 0 is build index 1; build index 2 is also
											// what the LAN screens load.
											if (this.previewlevel[this.currChooseLevel].HitTest(Input.mousePosition)) {
												staticvar.choosenPerso = this.choosenPerso;
												Application.LoadLevel(1 + this.currChooseLevel);
											}
											if (this.buttonright.HitTest(Input.mousePosition) && this.buttonright.enabled) {
												Debug.Log("hiht button right");
												this.currChooseLevel++;
												if (1 + this.currChooseLevel == this.previewlevel.Length) this.buttonright.enabled = false;
												this.buttonleft.enabled = true;
												// Hides the previous preview, places the new one one
												// screen width to the right (GUITexture positions
												// are in 0–1 viewport units) and tweens it to the
												// centre (0.5, 0.5) in 1 second.
												this.previewlevel[this.currChooseLevel - 1].enabled = false;
												this.previewlevel[this.currChooseLevel].enabled = true;
												Vector3 previewPos = this.previewlevel[this.currChooseLevel].transform.position;
												previewPos.x = this.previewlevel[this.currChooseLevel].transform.position.x + 1;
												this.previewlevel[this.currChooseLevel].transform.position = previewPos;
												iTween.MoveTo(this.previewlevel[this.currChooseLevel].gameObject, new Vector3(0.5f, 0.5f, 0), 1);
												int bestScore = PlayerPrefs.GetInt("survivalscorelvl" + (1 + this.currChooseLevel), -1);
												this.textLevelName.text = this.levelName[this.currChooseLevel];
												if (bestScore != -1) this.textStatsLevel.text = String.Format("Best Score: {0}", bestScore);
												else this.textStatsLevel.text = "Best Score: no record";
											}
											if (this.buttonleft.HitTest(Input.mousePosition) && this.buttonleft.enabled) {
												Debug.Log("hiht button left");
												this.currChooseLevel--;
												if (this.currChooseLevel == 0) this.buttonleft.enabled = false;
												this.buttonright.enabled = true;
												// The preview at currChooseLevel + 1 was the one on
												// show; the new one also slides in from the right.
												this.previewlevel[1 + this.currChooseLevel].enabled = false;
												this.previewlevel[this.currChooseLevel].enabled = true;
												Vector3 previewPos = this.previewlevel[this.currChooseLevel].transform.position;
												previewPos.x = this.previewlevel[this.currChooseLevel].transform.position.x + 1;
												this.previewlevel[this.currChooseLevel].transform.position = previewPos;
												iTween.MoveTo(this.previewlevel[this.currChooseLevel].gameObject, new Vector3(0.5f, 0.5f, 0), 1);
												int bestScore = PlayerPrefs.GetInt("survivalscorelvl" + (1 + this.currChooseLevel), -1);
												this.textLevelName.text = this.levelName[this.currChooseLevel];
												if (bestScore != -1) this.textStatsLevel.text = String.Format("Best Score: {0}", bestScore);
												else this.textStatsLevel.text = "Best Score: no record";
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Flickers a button twice, 0.1 s on textureClignote then 0.05 s on textureNormal each time,
	/// about 0.3 s in all, with one beep if staticvar.hasSound is set. Both textures come from the
	/// button's menuboutonvar, so every button passed here needs that component.
	/// </summary>
	public virtual IEnumerator  coroutineMenu ( GUITexture bouton  )  {
		this.flickering = true;
		menuboutonvar m = (menuboutonvar)bouton.GetComponent("menuboutonvar");
		Texture textureclignote = m.textureClignote;
		Texture texturenormal = m.textureNormal;
		if (staticvar.hasSound) {
			this.bip.Play();
		}
		for (int i = 0; i < 2; i++) {
			bouton.texture = textureclignote;
			yield return new WaitForSeconds(0.1f);
			bouton.texture = texturenormal;
			yield return new WaitForSeconds(0.05f);
		}
		// Clearing flickering and setting endswitchmenu together hands control back to Update,
		// which performs the switch on its next frame.
		this.flickering = false;
		this.endswitchmenu = true;
	}
	
}
