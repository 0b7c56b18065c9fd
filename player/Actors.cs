// Prefab and HUD builders the two levels share: the player character (playerState or
// playerStateNetwork on the root, with every child the scripts look up), zombies, crates, napalm,
// blood, the HUD, the touch pad, the pause menu and the results screen. Each takes the script
// type that differs between the solo and the LAN level; the inspector values are set by field
// name, so a script without that field is simply left alone.
using System;
using System.Reflection;
using UnityEngine;

namespace Start
{
	public static class Actors
	{
		/// <summary>Characters the menu offers (staticvar.choosenPerso 0..2).</summary>
		public const int Characters = 3;
		/// <summary>Weapon models by hand: one-handed in the right hand, two-handed held by the left arm, dual in both.</summary>
		public static readonly string[] OneHanded = { "m145", "batte", "biggun", "uzi" };
		public static readonly string[] TwoHanded = { "ak47", "fusil", "g36", "f47", "gatling" };
		public static readonly string[] Dual = { "dualuzi" };
		/// <summary>Weapon crate types: the first four are the early ones, the rest (above 5) come later.</summary>
		public static readonly int[] CrateTypes = { 1, 2, 4, 5, 6, 7, 8, 9 };
		public const int LayerZombie = 12, LayerCrate = 15;

		/// <summary>Sets an inspector value by field name, if the script has that field.</summary>
		public static void Set(object script, string field, object value)
		{
			FieldInfo f = script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) f.SetValue(script, value);
		}

		static GameObject Child(Transform parent, string name, float x, float y, float z, params Type[] components)
		{
			return Build.Obj(name, parent, new Vector3(x, y, z), components);
		}

		static GameObject Model(Transform parent, string name, float x, float y, float z)
		{
			GameObject go = Child(parent, name, x, y, z, typeof(MeshRenderer));
			go.renderer.material.mainTexture = Build.Tex(name);
			return go;
		}

		static void Weapon(Transform hand, string name)
		{
			GameObject model = Model(hand, "perso" + name, 2, 0, 0);
			model.renderer.enabled = false;
			Child(model.transform, "posfireflash" + name, 4, 0.5f, 0);
		}

		/// <summary>
		/// The player character prefab for menu character `perso`, with `stateScript` (playerState or
		/// playerStateNetwork) on its root. Its camera rig is inside it, as the scripts slide and
		/// detach it.
		/// </summary>
		public static Transform Character(int perso, Type stateScript)
		{
			GameObject root = Build.Obj("perso" + perso, stateScript);
			Transform r = root.transform;
			GameObject body = Child(r, "perso", 0, 0, 0);
			GameObject mesh = Child(body.transform, "meshchar", 0, 0, 0);
			Build.Anim(mesh, "walk*", 0.8f, "idle*", 2f, "idlepistol*", 1f, "idleak*", 1f, "idlebatte*", 1f, "idlegatling*", 1f,
				"idledual*", 1f, "attackpistol", 0.3f, "attackak", 0.2f, "attackgatling", 0.2f, "attackbatte", 0.5f, "attackdual", 0.6f, "death", 1.5f);
			Model(mesh.transform, "corps", 0, 5, 0).renderer.material.mainTexture = Build.Tex("perso" + perso);
			Transform chest = Child(Child(mesh.transform, "Armature", 0, 5, 0).transform, "corps_0", 0, 2, 0).transform;
			Transform right = Child(chest, "brasdroit", 1, 1, 0).transform, left = Child(chest, "brasgauche", -1, 1, 0).transform;
			Transform hand = Child(right, "maindroite", 1, -1, 0).transform;
			foreach (string w in OneHanded) Weapon(hand, w);
			foreach (string w in TwoHanded) Weapon(left, w);
			foreach (string w in Dual) { Weapon(hand, w + "1"); Weapon(left, w + "2"); }

			GameObject son = Child(r, "son", 0, 0, 0);
			for (int i = 0; i < 3; i++) son.AddComponent<AudioSource>().playOnAwake = false;
			foreach (string p in new[] { "bulletparticleleftpos", "bulletparticleleftpos2", "bulletparticlerightpos", "bulletparticlerightpos2" })
				Child(r, p, p.Contains("left") ? -2 : 2, p.EndsWith("2") ? 6 : 7, 0);
			Child(r, "m145spawn", 4, 7, 0);
			GameObject flash = Child(r, "fireflash", 5, 7, 0, typeof(MeshRenderer), typeof(weaponflash));
			flash.renderer.material.mainTexture = Build.Tex("fireflash");
			Child(r, "napalmspawn", 0, 40, 0);

			GameObject cam = Child(r, "Camera", 0, 15, -60, typeof(Camera), typeof(cameraOrthoTransparent));
			cam.tag = "MainCamera";
			GameObject slideRight = Child(r, "cameraslidedroite", 15, 15, -60), slideLeft = Child(r, "cameraslidegauche", -15, 15, -60);

			Component s = root.GetComponent(stateScript);
			Set(s, "speed", 20f);
			Set(s, "idChar", perso);
			Set(s, "weapon", new weapon(0, 0, TypeWeapon.cac, 0, 0));
			Set(s, "particleBullet", new Texture[] { Build.Tex("douille"), Build.Tex("douillerouge") });
			Set(s, "texturenormal", Build.Tex("perso" + perso));
			Set(s, "texturearmure", Build.Tex("perso" + perso + "armure"));
			Set(s, "textureDead", Build.Tex("perso" + perso + "mort"));
			Set(s, "camobj", cam);
			Set(s, "camslideright", slideRight);
			Set(s, "camslideleft", slideLeft);
			return PlayerLoop.Prefab(r);
		}

		/// <summary>The two shell particle systems the player takes from the scene root into its hands.</summary>
		public static void ShellParticles()
		{
			foreach (string name in new[] { "bulletparticleleft", "bulletparticleright" })
				Build.Obj(name, typeof(ParticleSystem), typeof(MeshRenderer));
		}

		/// <summary>
		/// A pooled zombie prefab named after its pool, `zombieScript` on the root (layer 12, a box and
		/// a kinematic body so climbing triggers and bullets meet it). With `climbScript`, the
		/// climbing behaviour waits disabled until a trigger hands it its way up.
		/// </summary>
		public static GameObject Zombie(string poolName, Type zombieScript, float speed, float maxhealth = 100, float damage = 10,
			float attackspeed = 2, float scale = 1, float distattack = 6, Type climbScript = null)
		{
			GameObject root = Build.Obj(poolName, zombieScript);
			root.layer = LayerZombie;
			root.transform.localScale = new Vector3(scale, scale, scale);
			Build.Box(root, new Vector3(4, 10, 4)).center = new Vector3(0, 5, 0);
			Rigidbody body = root.AddComponent<Rigidbody>();
			body.isKinematic = true;
			body.useGravity = false;
			GameObject mesh = Child(root.transform, "meshchar", 0, 0, 0);
			Build.Anim(mesh, "walk*", 1f, "attack", 0.8f, "hit", 0.3f, "hit2", 0.3f, "hit3", 0.3f, "death", 1.2f, "deathtete", 1.2f,
				"death3", 1.2f, "beginjump", 0.4f, "beginjump2", 0.4f, "whilejump*", 1f, "endjump", 0.4f, "saut*", 0.6f);
			Model(mesh.transform, "corps", 0, 5, 0).renderer.material.mainTexture = Build.Tex(poolName);
			Child(Child(mesh.transform, "Armature", 0, 5, 0).transform, "corps_0", 0, 2, 0);

			Component z = root.GetComponent(zombieScript);
			Set(z, "speed", speed);
			Set(z, "maxhealth", maxhealth);
			Set(z, "health", maxhealth);
			Set(z, "damage", damage);
			Set(z, "attackspeed", attackspeed);
			Set(z, "distattack", distattack);
			Set(z, "textnormal", Build.Tex(poolName));
			Set(z, "textdead", Build.Tex(poolName + "mort"));
			Set(z, "prefaboeil", Oeil());
			if (climbScript != null)
			{
				MonoBehaviour climb = (MonoBehaviour)root.AddComponent(climbScript);
				Set(climb, "normalbehaviour", z);
				climb.enabled = false;
			}
			return PlayerLoop.Prefab(root);
		}

		static Transform oeil;
		/// <summary>The eye a dying zombie sometimes drops: pushed away, it falls and goes after 5 s.</summary>
		public static Transform Oeil()
		{
			if (oeil == null)
			{
				GameObject go = Build.Obj("oeil", typeof(MeshRenderer), typeof(Rigidbody), typeof(oeil));
				go.renderer.material.mainTexture = Build.Tex("oeil");
				oeil = PlayerLoop.Prefab(go.transform);
			}
			return oeil;
		}

		/// <summary>The three blood prefabs pooled by name: sang1 the bleeding, sang3 its drops, sang2 the stain a drop leaves.</summary>
		public static GameObject[] Blood()
		{
			GameObject debut = Build.Obj("sang1", typeof(MeshRenderer), typeof(sangBleedDebut));
			GameObject stain = Build.Obj("sang2", typeof(MeshRenderer), typeof(sangBleedEnd));
			GameObject drop = Build.Obj("sang3", typeof(MeshRenderer), typeof(sangBleedMiddle));
			Build.Box(drop, new Vector3(0.5f, 0.5f, 0.5f));
			Rigidbody body = drop.AddComponent<Rigidbody>();
			body.isKinematic = true;
			body.useGravity = false;
			foreach (GameObject g in new[] { debut, stain, drop }) { g.renderer.material.mainTexture = Build.Tex(g.name); PlayerLoop.Prefab(g); }
			return new[] { debut, stain, drop };
		}

		/// <summary>A falling crate on layer 15 (tapped through the camera ray), with `crateScript` (caisseFall or caisseFallNetwork).</summary>
		public static Transform Crate(int type, bool bonus, Type crateScript)
		{
			string name = bonus ? (type == 1 ? "caissemedkit" : "caissedegats") : "caisse" + type;
			GameObject root = Build.Obj(name, crateScript, typeof(caisse), typeof(MeshRenderer));
			root.layer = LayerCrate;
			root.renderer.material.mainTexture = Build.Tex(name);
			Build.Box(root, new Vector3(6, 6, 6)).center = new Vector3(0, 3, 0);
			Rigidbody body = root.AddComponent<Rigidbody>();
			body.isKinematic = true;
			body.useGravity = false;
			Set(root.GetComponent(crateScript), "type", type);
			Set(root.GetComponent(crateScript), "isBonus", bonus);
			root.GetComponent<caisse>().type = type;
			return PlayerLoop.Prefab(root.transform);
		}

		/// <summary>
		/// The napalm: `groundScript` (firenapalmground or its LAN form) on the root waits while the
		/// bomb (firenapalm, a falling body) is its child; the bomb lets its smoke go and vanishes on
		/// impact, then the fire burns.
		/// </summary>
		public static Transform Napalm(Type groundScript)
		{
			GameObject root = Build.Obj("napalm", groundScript);
			GameObject bomb = Child(root.transform, "bombenapalm", 0, 0, 0, typeof(MeshRenderer), typeof(firenapalm));
			bomb.renderer.material.mainTexture = Build.Tex("bombenapalm");
			Build.Box(bomb, new Vector3(2, 2, 2));
			bomb.AddComponent<Rigidbody>();
			bomb.GetComponent<firenapalm>().speed = 100;
			Child(bomb.transform, "napalmfumee", 0, 1, 0, typeof(MeshRenderer), typeof(napalmfumee));
			GameObject fire = Build.Obj("feunapalm", typeof(ParticleSystem), typeof(MeshRenderer), typeof(fireanim), typeof(napalmfumee));
			fire.GetComponent<fireanim>().speed = 0.1f;
			Component g = root.GetComponent(groundScript);
			Set(g, "particleNapalm", PlayerLoop.Prefab(fire.transform));
			Set(g, "radius", 60f);
			Set(g, "ttl", 5f);
			return PlayerLoop.Prefab(root.transform);
		}

		static Texture2D Tex2(string name) { return new Texture2D(name); }

		static GUITexture PadButton(Transform parent, string name, float x, float y, float size)
		{
			GUITexture t = Build.Button(name, x, y, new Rect(-size / 2, -size / 2, size, size), Tex2(name));
			t.transform.parent = parent;
			ButtonState b = t.gameObject.AddComponent<ButtonState>();
			b.textureoff = Tex2(name);
			b.texturetouch = Tex2(name + "-touch");
			return t;
		}

		/// <summary>
		/// The touch pad `name` ("GUI" or "GUInetwork") with `touchScript`: the left/right arrows in
		/// the left half; fire, punch, pause in the right half, where the touch script reads them.
		/// </summary>
		public static GameObject Pad(string name, Type touchScript)
		{
			GameObject gui = Build.Obj(name, touchScript);
			PadButton(gui.transform, "key-l", 0.08f, 0.14f, 100);
			PadButton(gui.transform, "key-r", 0.24f, 0.14f, 100);
			PadButton(gui.transform, "boutonfire", 0.9f, 0.16f, 110);
			PadButton(gui.transform, "boutoncac", 0.72f, 0.13f, 90);
			Build.Button("boutonpause", 0.95f, 0.91f, new Rect(-25, -25, 50, 50), Build.Tex("boutonpause")).transform.parent = gui.transform;
			return gui;
		}

		/// <summary>
		/// The HUD both levels find by name: health bar, weapon icon, ammo, kills, combo text, the
		/// bonus button (hidden until a bonus is won), the level timer and the fps counter.
		/// </summary>
		public static void Hud()
		{
			Build.Button("viefond", 0.03f, 0.93f, new Rect(-2, -12, 204, 24), Build.Tex("viefond"));
			GUITexture life = Build.Button("viepleine", 0.03f, 0.93f, new Rect(0, -10, 200, 20), Build.Tex("viepleine"));
			life.gameObject.AddComponent<healthbar>();
			GUITexture icon = Build.Button("typearmeicone", 0.33f, 0.93f, new Rect(-24, -24, 48, 48), Build.Tex("iconepistolet"));
			icon.gameObject.AddComponent<typearmeicone>().textures = new Texture[] {
				Build.Tex("iconepistolet"), Build.Tex("iconemitraillette"), Build.Tex("iconefusil"), Build.Tex("iconebatte") };
			Build.Text("nombreballe", 0.37f, 0.96f, "0", TextAnchor.UpperLeft);
			guiAdjustScreen adjust = Build.Text("nbkillzombie", 0.55f, 0.96f, "0", TextAnchor.UpperLeft).gameObject.AddComponent<guiAdjustScreen>();
			adjust.min = 400;
			adjust.yadd = -0.01f;
			Build.Text("textcombo", 0.5f, 0.8f, "", TextAnchor.MiddleCenter);
			GUITexture bonus = Build.Button("boutonbonus", 0.72f, 0.38f, new Rect(-40, -40, 80, 80), Build.Tex("boutonbonus"));
			bonus.enabled = false;
			Build.Text("timerniveau", 0.75f, 0.96f, "0m00", TextAnchor.UpperLeft).gameObject.AddComponent<timerniveau>();
			Build.Obj("fps", typeof(fps));
		}

		static GUITexture MenuButton(Transform parent, string name, float x, float y, float startx)
		{
			GUITexture t = Build.Button(name, x, y, new Rect(-70, -25, 140, 50), Build.Tex(name));
			t.transform.parent = parent;
			menuboutonvar v = t.gameObject.AddComponent<menuboutonvar>();
			v.textureNormal = t.texture;
			v.textureClignote = Build.Tex(name + "-clignote");
			v.startx = startx;
			v.endx = x;
			return t;
		}

		/// <summary>The pause menu `name` ("GUIPause" or "GUIPauseNetwork") with `pauseScript`: Resume and Menu.</summary>
		public static GameObject PauseMenu(string name, Type pauseScript)
		{
			GameObject root = Build.Obj(name, pauseScript, typeof(AudioSource));
			root.audio.playOnAwake = false;
			Component p = root.GetComponent(pauseScript);
			Set(p, "boutonresume", MenuButton(root.transform, "boutonresume", 0.5f, 0.6f, -0.5f));
			Set(p, "boutonmenu", MenuButton(root.transform, "boutonmenu", 0.5f, 0.4f, 1.5f));
			Set(p, "bip", root.audio);
			return root;
		}

		/// <summary>The results screen prefab (guifinstats) the end of a level instantiates.</summary>
		public static Transform Results()
		{
			GameObject root = Build.Obj("guifin", typeof(guifinstats));
			guifinstats g = root.GetComponent<guifinstats>();
			g.son = Child(root.transform, "son", 0, 0, 0, typeof(AudioSource)).audio;
			g.bip = Child(root.transform, "bip", 0, 0, 0, typeof(AudioSource)).audio;
			g.boutonreplay = MenuButton(root.transform, "boutonreplay", 0.8f, 0.15f, 1.5f);
			g.boutonmenu = MenuButton(root.transform, "boutonmenu", 0.2f, 0.15f, -0.5f);
			g.boutonsubmit = MenuButton(root.transform, "boutonsubmit", 0.5f, 0.15f, -0.5f);
			string[] labels = { "Zombies killed", "Best combo", "Time", "Score" };
			string[] names = { "textkill", "textcombokill", "texttime", "textscore" };
			GUIText[] values = new GUIText[4];
			for (int i = 0; i < 4; i++)
			{
				float y = 0.8f - i * 0.12f;
				Build.Text("label" + names[i].Substring(4), 0.2f, y, labels[i], TextAnchor.MiddleLeft).transform.parent = root.transform;
				values[i] = Build.Text(names[i], 0.6f, y, "", TextAnchor.MiddleLeft);
				values[i].transform.parent = root.transform;
			}
			g.textkill = values[0]; g.textcombokill = values[1]; g.texttime = values[2]; g.textscore = values[3];
			g.textbestscore = Build.Text("textbestscore", 0.6f, 0.3f, "", TextAnchor.MiddleLeft);
			g.textbestscore.transform.parent = root.transform;
			g.newhighscore = Build.Button("newhighscore", 0.85f, 0.45f, new Rect(-60, -20, 120, 40), Build.Tex("newhighscore"));
			g.newhighscore.transform.parent = root.transform;
			g.aligntextx = 0.6f;
			return PlayerLoop.Prefab(root.transform);
		}
	}
}
