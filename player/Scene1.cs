// Scene 1, the solo survival level: the chosen character spawns on a street between two limits,
// zombies come from pools on both sides (some climb over the wrecks at the ends), crates fall from
// the sky, and the results screen follows the player's death.
using System;
using UnityEngine;

namespace Start
{
	public static class Scene1
	{
		public static void Build()
		{
			// The project's layer collision matrix: crates (15) meet neither crates nor zombies (12).
			Physics.IgnoreLayerCollision(Actors.LayerCrate, Actors.LayerCrate);
			Physics.IgnoreLayerCollision(Actors.LayerZombie, Actors.LayerCrate);
			Level(typeof(playerState), "GUI", typeof(ScreenTouchSolo), "GUIPause", typeof(guipause));

			playerspawnmanager spawn = Start.Build.Obj("playerspawnmanager", typeof(playerspawnmanager)).GetComponent<playerspawnmanager>();
			spawn.prefab = new Transform[Actors.Characters];
			for (int i = 0; i < Actors.Characters; i++) spawn.prefab[i] = Actors.Character(i, typeof(playerState));

			mapmanager map = Start.Build.Obj("mapmanager", typeof(mapmanager)).GetComponent<mapmanager>();
			map.maxzombie = 8;
			map.maxcaisse = 2;
			map.maxcaissebonus = 2;
			map.prefabcaisse = Array.ConvertAll(Actors.CrateTypes, t => Actors.Crate(t, false, typeof(caisseFall)));
			map.prefabcaissebonus = new[] { Actors.Crate(1, true, typeof(caisseFall)), Actors.Crate(2, true, typeof(caisseFall)) };
			map.napalmprefab = Actors.Napalm(typeof(firenapalmground));

			GameObject[] zombies = Zombies(typeof(zombie), typeof(zombiebaby), typeof(zombiejump), typeof(zombieboss), typeof(zombiespawnbehaviour));
			map.prefabZombie = Array.ConvertAll(zombies, z => z.transform);
			Pools(zombies);
			foreach (float side in new[] { -1f, 1f })
			{
				// The wrecks at both ends: a zombie walking in climbs over them and lands on the street.
				GameObject wreck = Start.Build.Obj("triggerclimb", null, new Vector3(side * 85, 0, 0), typeof(triggerClimb));
				Start.Build.Box(wreck, new Vector3(2, 10, 10)).center = new Vector3(0, 5, 0);
				wreck.GetComponent<triggerClimb>().targets = new[] { new Vector3(side * 86, 12, 0), new Vector3(side * 80, 12, 0), new Vector3(side * 76, 0, 0) };
			}
		}

		/// <summary>Zombie prefabs by pool name: two bone zombies (they climb), medium, fast, heavy fast, jumping, baby and the boss.</summary>
		public static GameObject[] Zombies(Type zombie, Type baby, Type jump, Type boss, Type climb)
		{
			GameObject jumper = Actors.Zombie("zombiejump", jump, 8, 150, 15, 2);
			Actors.Set(jumper.GetComponent(jump), "jumpreloadtime", 6f);
			Actors.Set(jumper.GetComponent(jump), "distjumpx", 40f);
			return new[] {
				Actors.Zombie("zombiebonesattack 1", zombie, 5, climbScript: climb),
				Actors.Zombie("zombiebonesattack 2", zombie, 7, climbScript: climb),
				Actors.Zombie("zombiemedium", zombie, 2, scale: 1.3f),
				Actors.Zombie("zombiefast", zombie, 15),
				Actors.Zombie("zombiebonesfast", zombie, 3),
				jumper,
				Actors.Zombie("zombiebaby", baby, 9, 60, 5, 1, 0.6f),
				Actors.Zombie("zombieboss", boss, 6, 3000, 40, 2, 3, 30),
			};
		}

		/// <summary>The PoolManager with every zombie and blood pool the scripts ask for by name.</summary>
		public static PoolManager Pools(GameObject[] zombies)
		{
			PoolManager pools = Start.Build.Obj("PoolManager", typeof(PoolManager)).GetComponent<PoolManager>();
			GameObject[] blood = Actors.Blood();
			pools.objectPrefabs = new GameObject[zombies.Length + blood.Length];
			zombies.CopyTo(pools.objectPrefabs, 0);
			blood.CopyTo(pools.objectPrefabs, zombies.Length);
			pools.amountToBuffer = new[] { 10, 10, 4, 4, 3, 3, 3, 1, 30, 60, 60 };
			return pools;
		}

		/// <summary>
		/// What both levels hold besides their own managers: street, limits, HUD, touch pad, pause
		/// menu and its backdrop, crate spawn point, camera settings, fading plane with the results
		/// prefab, blood burst, music and the small scene pieces.
		/// </summary>
		public static void Level(Type state, string padName, Type pad, string pauseName, Type pause)
		{
			Actors.ShellParticles();
			Actors.Hud();
			Actors.Pad(padName, pad);
			Actors.PauseMenu(pauseName, pause);
			GameObject plane = Start.Build.Obj("planepause", null, new Vector3(0, 0, -20), typeof(MeshRenderer));
			plane.renderer.enabled = false;

			GameObject street = Start.Build.Obj("sol", null, new Vector3(0, 0, 0), typeof(MeshFilter), typeof(MeshRenderer), typeof(testuvswitch));
			Start.Build.Box(street, new Vector3(400, 2, 40)).center = new Vector3(0, -1, 0);
			Mesh mesh = street.GetComponent<MeshFilter>().sharedMesh;
			mesh.uv = new[] { new Vector2(0, 0), new Vector2(1, 0) };
			mesh.uv2 = new[] { new Vector2(0, 0), new Vector2(0.5f, 0) };
			Start.Build.Obj("limiteinf", null, new Vector3(-100, 0, 0));
			Start.Build.Obj("limitesup", null, new Vector3(100, 0, 0));
			Start.Build.Obj("basespawncaisse", null, new Vector3(0, 50, 0), typeof(spawnCaisse)).GetComponent<spawnCaisse>().range = 40;

			GameObject settings = Start.Build.Obj("camerasettings", null, new Vector3(0, 0, -70), typeof(Camera));
			settings.camera.enabled = false;
			settings.camera.fieldOfView = 50;
			settings.camera.clearFlags = CameraClearFlags.SolidColor;

			GameObject fading = Start.Build.Obj("fadingplane", null, new Vector3(0, 0, -30), typeof(MeshRenderer), typeof(gamestartend));
			fading.renderer.material.color = Color.black;
			gamestartend end = fading.GetComponent<gamestartend>();
			end.speed = 1.5f;
			end.fadein = true;
			end.prefabguiend = Actors.Results();

			Start.Build.Obj("particleBlood", typeof(ParticleSystem), typeof(particleBlood));
			GameObject music = Start.Build.Obj("musique", typeof(AudioSource), typeof(soundMute));
			music.audio.loop = true;

			// Small pieces: a title that fades out, the hint flashing over the pad, the HUD's frame.
			GameObject title = Start.Build.Obj("titreniveau", null, new Vector3(0, 20, -25), typeof(MeshRenderer), typeof(fade));
			title.GetComponent<fade>().speed = 3;
			title.GetComponent<fade>().fadein = true;
			GUITexture hint = Start.Build.Button("aidepad", 0.16f, 0.3f, new Rect(-60, -15, 120, 30), Start.Build.Tex("aidepad"));
			guiTimedSwitch flash = hint.gameObject.AddComponent<guiTimedSwitch>();
			flash.texturenormal = hint.texture;
			flash.textureclignote = Start.Build.Tex("aidepad-clignote");
			cutbar frame = Start.Build.Obj("cadrehaut", typeof(cutbar)).GetComponent<cutbar>();
			frame.percentwidth = 1;
			frame.percentheight = 0.12f;
			frame.texture = Start.Build.Tex("cadrehaut");
		}
	}
}
