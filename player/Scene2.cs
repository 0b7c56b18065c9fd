// Scene 2, the two-player LAN level: what the scene holds, built in the same order on every peer
// (scene NetworkViews are numbered in build order): the level's bounds and ground, the HUD and the
// touch buttons, the pause menu, the fade with the end screen, "GUInetwork" (ScreenTouchNetwork,
// ExitAtStart), createServer with the networked player, landiscovery, mapmanagerNetwork with the
// zombies, crates and napalm that Network.Instantiate copies (registered in Network.prefabs), and
// the climb triggers. Art is blank placeholders.
using System;
using UnityEngine;

namespace Start
{
	public static class Scene2
	{
		/// <summary>Layers the scripts test: zombies (bullets, napalm), crates (taps).</summary>
		const int ZombieLayer = 12, CrateLayer = 15;

		public static void Build()
		{
			Network.prefabs.Clear();

			// The level: ground, bounds, where crates fall from.
			GameObject ground = Start.Build.Obj("sol", null, new Vector3(0, -5, 0));
			Start.Build.Box(ground, new Vector3(400, 10, 40));
			Start.Build.Obj("limiteinf", null, new Vector3(-80, 0, 0));
			Start.Build.Obj("limitesup", null, new Vector3(80, 0, 0));
			spawnCaisse spawn = Start.Build.Obj("basespawncaisse", null, new Vector3(0, 40, 0), typeof(spawnCaisse)).GetComponent<spawnCaisse>();
			spawn.range = 60;
			Start.Build.Obj("particleblood", null, Vector3.zero, typeof(ParticleSystem), typeof(particleBlood));
			foreach (string side in new[] { "bulletparticleleft", "bulletparticleright" })
				Start.Build.Obj(side, null, Vector3.zero, typeof(ParticleSystem), typeof(MeshRenderer));

			Hud();
			GameObject pauseMenu = PauseMenu();

			GameObject fading = Start.Build.Obj("fadingplane", null, new Vector3(0, 0, -1), typeof(MeshRenderer));
			gamestartendnetwork fade = fading.AddComponent<gamestartendnetwork>();
			fade.fadein = true;
			fade.speed = 1;
			fade.prefabguiend = EndScreen();

			GameObject gui = Start.Build.Obj("GUInetwork", typeof(ScreenTouchNetwork), typeof(ExitAtStart));
			gui.GetComponent<ScreenTouchNetwork>().guiPause = pauseMenu;
			Start.Build.Obj("showping", typeof(showping));

			createServer server = Start.Build.Obj("createServer", null, new Vector3(0, 0, 0), typeof(createServer)).GetComponent<createServer>();
			server.prefabsniper = Register("sniper", NetPlayer());
			Start.Build.Obj("landiscovery", typeof(landiscovery));

			GameObject map = Start.Build.Obj("mapmanagerNetwork", null, Vector3.zero, typeof(NetworkView));
			map.networkView.stateSynchronization = NetworkStateSynchronization.Off;
			mapmanagerNetwork manager = map.AddComponent<mapmanagerNetwork>();
			manager.maxzombie = 6;
			manager.maxcaisse = 2;
			manager.maxcaissebonus = 1;
			manager.boutonbonus = GameObject.Find("boutonbonus").guiTexture;
			// Common weapons first (pistol, ak47, fusil, uzi), then the rarer ones (g36, big gun,
			// dual uzi, f47); rangweaponlevel2 = 4 splits them.
			int[] weapons = { 1, 2, 4, 5, 6, 7, 8, 9 };
			manager.prefabcaisse = Array.ConvertAll(weapons, w => Register("caisse" + w, Crate(w, false)));
			manager.prefabcaissebonus = new[] { Register("caissemedkit", Crate(1, true)), Register("caissedamage", Crate(2, true)) };
			manager.napalmprefab = Register("napalm", Napalm());
			manager.prefabzombie = Zombies();

			// Zombies that walk in from beyond the ends climb over before they attack (server only).
			foreach (int sign in new[] { -1, 1 })
			{
				GameObject climb = Start.Build.Obj("triggerclimb", null, new Vector3(sign * 95, 5, 0), typeof(triggerClimbNetwork));
				Start.Build.Box(climb, new Vector3(2, 10, 20));
				climb.GetComponent<triggerClimbNetwork>().targets = new[] { new Vector3(sign * 92, 15, 0), new Vector3(sign * 85, 0, 0) };
			}
		}

		static Transform Register(string name, Transform prefab)
		{
			Network.prefabs[name] = prefab;
			return prefab;
		}

		static Texture2D Tex2(string name) { return new Texture2D(name); }

		static ButtonState Pad(string name, float x, float y, int size)
		{
			GUITexture t = Start.Build.Button(name, x, y, new Rect(-size / 2, -size / 2, size, size), Tex2(name));
			ButtonState b = t.gameObject.AddComponent<ButtonState>();
			b.textureoff = Tex2(name);
			b.texturetouch = Tex2(name + "-touch");
			return b;
		}

		/// <summary>The HUD and the touch buttons the scripts look up by name.</summary>
		static void Hud()
		{
			Pad("key-l", 0.08f, 0.14f, 100);
			Pad("key-r", 0.26f, 0.14f, 100);
			Pad("boutoncac", 0.74f, 0.14f, 90);
			Pad("boutonfire", 0.9f, 0.16f, 110);
			Start.Build.Button("boutonpause", 0.95f, 0.92f, new Rect(-20, -20, 40, 40), Start.Build.Tex("boutonpause"));
			Start.Build.Button("boutonbonus", 0.9f, 0.42f, new Rect(-40, -40, 80, 80), Start.Build.Tex("boutonbonus")).enabled = false;
			Start.Build.Button("viepleine", 0.03f, 0.95f, new Rect(0, -10, 200, 20), Start.Build.Tex("viepleine")).gameObject.AddComponent<healthbar>();
			typearmeicone icon = Start.Build.Button("typearmeicone", 0.36f, 0.94f, new Rect(-20, -20, 40, 40), Start.Build.Tex("iconebatte")).gameObject.AddComponent<typearmeicone>();
			icon.textures = new[] { Start.Build.Tex("iconebatte"), Start.Build.Tex("iconeballe"), Start.Build.Tex("iconecartouche"), Start.Build.Tex("iconegatling") };
			Start.Build.Text("nombreballe", 0.4f, 0.97f, "--", TextAnchor.UpperLeft);
			Start.Build.Text("nbkillzombie", 0.7f, 0.97f, "0", TextAnchor.UpperLeft);
			Start.Build.Text("textcombo", 0.5f, 0.75f, "", TextAnchor.MiddleCenter).enabled = false;
			GUIText timer = Start.Build.Text("timerniveau", 0.5f, 0.97f, "0m00", TextAnchor.UpperCenter);
			timer.gameObject.AddComponent<timerniveau>().enabled = false;
			Start.Build.Text("textStartGame", 0.5f, 0.5f, "Waiting for players...", TextAnchor.MiddleCenter);
		}

		/// <summary>"planepause" and "GUIPauseNetwork" with Resume and Menu sliding in from the sides.</summary>
		static GameObject PauseMenu()
		{
			Start.Build.Obj("planepause", null, new Vector3(0, 0, -2), typeof(MeshRenderer)).renderer.enabled = false;
			GameObject menu = Start.Build.Obj("GUIPauseNetwork", null, Vector3.zero, typeof(AudioSource));
			guipausenetwork pause = menu.AddComponent<guipausenetwork>();
			pause.bip = menu.audio;
			pause.boutonresume = MenuButton("boutonresume", 0.6f, -0.5f, menu.transform);
			pause.boutonmenu = MenuButton("boutonmenu", 0.4f, 1.5f, menu.transform);
			return menu;
		}

		static GUITexture MenuButton(string name, float y, float startx, Transform parent)
		{
			GUITexture t = Start.Build.Button(name, 0.5f, y, new Rect(-80, -25, 160, 50), Start.Build.Tex(name));
			t.transform.parent = parent;
			menuboutonvar v = t.gameObject.AddComponent<menuboutonvar>();
			v.textureNormal = t.texture;
			v.textureClignote = Start.Build.Tex(name + "-clignote");
			v.startx = startx;
			v.endx = 0.5f;
			return t;
		}

		/// <summary>The results screen gamestartendnetwork puts up once everything else is gone.</summary>
		static Transform EndScreen()
		{
			GameObject root = Start.Build.Obj("guifin", null, Vector3.zero, typeof(AudioSource));
			guifinstats stats = root.AddComponent<guifinstats>();
			stats.son = root.audio;
			stats.bip = root.audio;
			stats.aligntextx = 0.55f;
			Func<string, float, float, GUITexture> button = (name, y, startx) =>
			{
				GUITexture t = MenuButton(name, y, startx, root.transform);
				return t;
			};
			stats.boutonreplay = button("boutonreplay", 0.3f, 1.5f);
			stats.boutonmenu = button("boutonmenu", 0.18f, -0.5f);
			stats.boutonsubmit = button("boutonsubmit", 0.06f, -0.5f);
			Func<string, float, GUIText> text = (name, y) =>
			{
				GUIText t = Start.Build.Text(name, 0.55f, y, "", TextAnchor.MiddleLeft);
				t.transform.parent = root.transform;
				return t;
			};
			stats.textkill = text("textkill", 0.8f);
			stats.textcombokill = text("textcombokill", 0.7f);
			stats.texttime = text("texttime", 0.6f);
			stats.textscore = text("textscore", 0.5f);
			stats.textbestscore = text("textbestscore", 0.42f);
			GUITexture best = Start.Build.Button("newhighscore", 0.8f, 0.42f, new Rect(-40, -15, 80, 30), Start.Build.Tex("newhighscore"));
			best.transform.parent = root.transform;
			stats.newhighscore = best;
			return PlayerLoop.Prefab(root.transform);
		}

		/// <summary>A crate that falls until it lands; a tap asks the server for it.</summary>
		static Transform Crate(int type, bool bonus)
		{
			GameObject c = Start.Build.Obj((bonus ? "caissebonus" : "caisse") + type, null, Vector3.zero, typeof(NetworkView), typeof(MeshRenderer));
			c.networkView.stateSynchronization = NetworkStateSynchronization.Off;
			c.layer = CrateLayer;
			Start.Build.Box(c, new Vector3(6, 6, 6));
			c.AddComponent<Rigidbody>().isKinematic = true;
			caisseFallNetwork fall = c.AddComponent<caisseFallNetwork>();
			fall.type = type;
			fall.isBonus = bonus;
			return PlayerLoop.Prefab(c.transform);
		}

		/// <summary>The napalm: a bomb that falls and lets go of its smoke, then the fire burns along a line.</summary>
		static Transform Napalm()
		{
			GameObject root = Start.Build.Obj("napalm", null, Vector3.zero, typeof(NetworkView));
			root.networkView.stateSynchronization = NetworkStateSynchronization.Off;
			firenapalmgroundNetwork fire = root.AddComponent<firenapalmgroundNetwork>();
			fire.radius = 60;
			fire.ttl = 8;
			GameObject flames = Start.Build.Obj("napalmfire", null, Vector3.zero, typeof(ParticleSystem), typeof(fireanim));
			flames.GetComponent<fireanim>().speed = 0.1f;
			fire.particleNapalm = PlayerLoop.Prefab(flames.transform);
			GameObject bomb = Start.Build.Obj("napalmbomb", root.transform, Vector3.zero, typeof(MeshRenderer));
			Start.Build.Box(bomb, new Vector3(2, 2, 2));
			bomb.AddComponent<Rigidbody>();
			bomb.AddComponent<firenapalm>().speed = 300;
			Start.Build.Obj("napalmfumee", bomb.transform, Vector3.zero, typeof(ParticleSystem), typeof(napalmfumee));
			return PlayerLoop.Prefab(root.transform);
		}

		// ---- placeholders until the actors are built ----

		static Transform NetPlayer()
		{
			GameObject p = Start.Build.Obj("sniper", null, Vector3.zero, typeof(NetworkView), typeof(NetworkInterpolatedTransform));
			p.networkView.observed = p.GetComponent<NetworkInterpolatedTransform>();
			return PlayerLoop.Prefab(p.transform);
		}

		static Transform[] Zombies()
		{
			return new Transform[8];
		}
	}
}
