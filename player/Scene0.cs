// Scene 0, the main menu: mainmenu2 (main screen → Solo: mode → Survival → character → level;
// Multi: Create / Join → join screen; Option: Sound / Music; Heyzap check-in and leaderboards),
// or with --old-menu the older three-step mainmenu (Play → character → level). Around them: the
// menu camera travelling its points (cameramenu), the idling characters (menucorranim), the Rate
// button and the menu music (soundMute). Buttons that mainmenu2 tweens sit off screen at startx
// and slide to endx (viewport x) when their menu shows.
using UnityEngine;

namespace Start
{
	public static class Scene0
	{
		/// <summary>One preview a level; level i loads scene i + 1, and its best score is "survivalscorelvl" + (i + 1).</summary>
		static readonly string[] levels = { "Level 1: Survival", "Level 2: LAN map" };

		static readonly Rect menuButton = new Rect(-110, -28, 220, 56);

		public static void Build(bool oldMenu)
		{
			Scenery();

			// What both menus share: the character and level choice.
			GUIText chooseCharacter = Hidden(Start.Build.Text("ChooseCharacter", 0.5f, 0.95f, "Choose your character (tap it)", TextAnchor.UpperCenter));
			GUIText chooseLevel = Hidden(Start.Build.Text("ChooseLevel", 0.5f, 0.95f, "Choose a level (tap it)", TextAnchor.UpperCenter));
			GUIText levelName = Hidden(Start.Build.Text("LevelName", 0.5f, 0.85f, "", TextAnchor.UpperCenter));
			GUIText stats = Hidden(Start.Build.Text("LevelStats", 0.5f, 0.2f, "", TextAnchor.UpperCenter));
			GUITexture right = Hidden(Start.Build.Button("right", 0.88f, 0.5f, new Rect(-40, -40, 80, 80), Start.Build.Tex("arrow-right")));
			GUITexture left = Hidden(Start.Build.Button("left", 0.12f, 0.5f, new Rect(-40, -40, 80, 80), Start.Build.Tex("arrow-left")));
			// An invisible hit area over the character in front of the camera.
			GUITexture choosePerso = Hidden(Start.Build.Button("choosePerso", 0.5f, 0.45f, new Rect(-110, -130, 220, 260), null));
			GUITexture[] previews = new GUITexture[levels.Length];
			for (int i = 0; i < levels.Length; i++)
				previews[i] = Hidden(Start.Build.Button("level" + (i + 1), 0.5f, 0.5f, new Rect(-150, -100, 300, 200), Start.Build.Tex("preview-level" + (i + 1))));

			// The characters: mainmenu2 slides them all on one slider, 70 units apart; mainmenu slides
			// each one's holder from posdepartslide to posfinslide, and out to posfinslidegauche.
			GameObject slide = Start.Build.Obj("menuslide", null, new Vector3(0, 0, 0));
			GameObject depart = Start.Build.Obj("posdepartslide", slide.transform, new Vector3(70, 0, 0));
			GameObject fin = Start.Build.Obj("posfinslide", slide.transform, new Vector3(0, 0, 0));
			GameObject gauche = Start.Build.Obj("posfinslidegauche", slide.transform, new Vector3(-70, 0, 0));
			GameObject slider = Start.Build.Obj("slider", slide.transform, Vector3.zero);
			GameObject[] perso = new GameObject[Actors.Characters];
			for (int i = 0; i < Actors.Characters; i++)
			{
				Transform parent = oldMenu ? Start.Build.Obj("persoholder" + (i + 1), slide.transform, depart.transform.localPosition).transform : slider.transform;
				perso[i] = Character("perso" + (i + 1), parent, oldMenu ? Vector3.zero : new Vector3(70 * i, 0, 0), !oldMenu);
			}

			GameObject menu = Start.Build.Obj("mainmenu", typeof(AudioSource), typeof(soundMute));
			menu.audio.loop = true;
			if (oldMenu)
			{
				mainmenu m = menu.AddComponent<mainmenu>();
				m.textplay = Start.Build.Text("Play", 0.5f, 0.5f, "Play", TextAnchor.MiddleCenter);
				m.textplay.fontSize = 40;
				m.textChooseCharacter = chooseCharacter; m.textChooseLevel = chooseLevel; m.textStatsLevel = stats; m.textLevelName = levelName;
				m.buttonright = right; m.buttonleft = left; m.choosePerso = choosePerso;
				m.previewlevel = previews; m.levelName = levels; m.perso = perso;
				m.posdepartslide = depart; m.posfinslide = fin; m.posfinslidegauche = gauche;
				return;
			}

			mainmenu2 m2 = menu.AddComponent<mainmenu2>();
			m2.textSolo = MenuButton("Solo", 0.62f, -0.5f, 0.5f, "solo", "solo-blink");
			m2.textMulti = MenuButton("Multi", 0.47f, -0.5f, 0.5f, "multi", "multi-blink");
			m2.textOption = MenuButton("Option", 0.32f, -0.5f, 0.5f, "option", "option-blink");
			m2.textSurvival = MenuButton("Survival", 0.62f, 1.5f, 0.5f, "survival", "survival-blink");
			m2.textResistance = MenuButton("Resistance", 0.47f, 1.5f, 0.5f, "resistance", "resistance-blink");
			m2.textTranzit = MenuButton("Tranzit", 0.32f, 1.5f, 0.5f, "tranzit", "tranzit-blink");
			// For these two toggles textureNormal is "on" and textureClignote "off".
			m2.textSon = MenuButton("Son", 0.55f, 1.5f, 0.5f, "sound-on", "sound-off");
			m2.textMusic = MenuButton("Music", 0.4f, 1.5f, 0.5f, "music-on", "music-off");
			m2.textHeyzap = Start.Build.Button("Heyzap", 0.08f, 0.08f, new Rect(-48, -24, 96, 48), Start.Build.Tex("heyzap-checkin"));
			m2.textHeyzapLeaderboard = Start.Build.Button("Leaderboard", 0.22f, 0.08f, new Rect(-48, -24, 96, 48), Start.Build.Tex("heyzap-leaderboard"));
			m2.textChooseCharacter = chooseCharacter; m2.textChooseLevel = chooseLevel; m2.textStatsLevel = stats; m2.textLevelName = levelName;
			m2.buttonright = right; m2.buttonleft = left; m2.choosePerso = choosePerso;
			m2.previewlevel = previews; m2.levelName = levels; m2.perso = perso;
			m2.posdepartslide = depart; m2.posfinslide = fin; m2.posfinslidegauche = gauche;
			m2.slider = slider;
			GameObject background = Start.Build.Obj("backgroundchooseperso", null, new Vector3(0, 0, 5), typeof(MeshRenderer));
			background.renderer.enabled = false;
			m2.backgroundchooseperso = background.renderer;
			GameObject bip = Start.Build.Obj("bip", menu.transform, Vector3.zero, typeof(AudioSource));
			bip.audio.playOnAwake = false;
			m2.bip = bip.audio;
			m2.textLanCreate = Hidden(BigText("Create", 0.5f, 0.6f, "Create"));
			m2.textLanJoin = Hidden(BigText("Join", 0.5f, 0.4f, "Join"));
			m2.textLanJoinHelp = Hidden(Start.Build.Text("JoinHelp", 0.5f, 0.85f, "Connect to:", TextAnchor.MiddleCenter));
			m2.textLanJoinGo = Hidden(BigText("Go", 0.5f, 0.3f, "Go"));
			// The address field starts empty: the player types it, or LAN discovery fills it in.
			m2.ipToConnect = "";
			m2.guiStyle = new GUIStyle { fontSize = 40, alignment = TextAnchor.MiddleCenter };
		}

		/// <summary>The menu camera travelling its points, and the Rate button.</summary>
		static void Scenery()
		{
			Vector3[] at = { new Vector3(0, 1, -10), new Vector3(4, 1.5f, -9), new Vector3(4, 2.5f, -6), new Vector3(-3, 2, -7) };
			GameObject[] points = new GameObject[at.Length];
			for (int i = 0; i < at.Length; i++) points[i] = Start.Build.Obj("camerapoint" + (i + 1), null, at[i]);
			GameObject cam = Start.Build.Obj("Main Camera", null, at[0], typeof(Camera));
			cam.tag = "MainCamera";
			cameramenu c = cam.AddComponent<cameramenu>();
			c.pos = points;
			c.curr = 0;
			Start.Build.Button("Rate", 0.92f, 0.08f, new Rect(-48, -24, 96, 48), Start.Build.Tex("rate")).gameObject.AddComponent<Rate>();
		}

		/// <summary>A menu character: hidden until its menu shows, idling (its "idle" clip plays automatically), holding a weapon tagged "menuarme".</summary>
		static GameObject Character(string name, Transform parent, Vector3 at, bool weapon)
		{
			GameObject p = Start.Build.Obj(name, parent, at, typeof(MeshRenderer));
			p.renderer.enabled = false;
			Animation a = Start.Build.Anim(p, "idle*", 2f);
			a.clip = a["idle"].clip;
			a.Play("idle");
			p.AddComponent<menucorranim>();
			if (weapon)
			{
				GameObject arme = Start.Build.Obj(name + "-arme", p.transform, new Vector3(0.5f, 0.8f, 0), typeof(MeshRenderer));
				arme.tag = "menuarme";
				arme.renderer.enabled = false;
			}
			return p;
		}

		static GUITexture MenuButton(string name, float y, float startx, float endx, string normal, string blink)
		{
			menuboutonvar v = Start.Build.Button(name, startx, y, menuButton, null).gameObject.AddComponent<menuboutonvar>();
			v.textureNormal = Start.Build.Tex(normal);
			v.textureClignote = Start.Build.Tex(blink);
			v.startx = startx;
			v.endx = endx;
			v.guiTexture.texture = v.textureNormal;
			return v.guiTexture;
		}

		static GUIText BigText(string name, float x, float y, string text)
		{
			GUIText t = Start.Build.Text(name, x, y, text, TextAnchor.MiddleCenter);
			t.fontSize = 40;
			return t;
		}

		static T Hidden<T>(T element) where T : Behaviour { element.enabled = false; return element; }
	}
}
