// Scene 2, the two-player LAN level: what the scene holds, built in the same order on every peer
// (scene NetworkViews are numbered in build order): the level's bounds and ground, the HUD and the
// touch buttons, the pause menu, the fade with the end screen, "GUInetwork" (ScreenTouchNetwork,
// ExitAtStart), createServer with the networked player, landiscovery, mapmanagerNetwork with the
// zombies, crates and napalm that Network.Instantiate copies (registered in Network.prefabs), and
// the climb triggers. Art is blank placeholders.
using System;
using UnityEngine;
using B = Start.Build;

namespace Start
{
	public static class Scene2
	{
		/// <summary>The character the LAN level plays (the menu's LAN path chooses none).</summary>
		const int Perso = 0;

		public static void Build()
		{
			Network.prefabs.Clear();

			// The level: ground, bounds, where crates fall from, blood and shells.
			GameObject ground = B.Obj("sol", null, new Vector3(0, -5, 0));
			B.Box(ground, new Vector3(400, 10, 40));
			B.Obj("limiteinf", null, new Vector3(-80, 0, 0));
			B.Obj("limitesup", null, new Vector3(80, 0, 0));
			B.Obj("basespawncaisse", null, new Vector3(0, 40, 0), typeof(spawnCaisse)).GetComponent<spawnCaisse>().range = 40;
			B.Obj("particleblood", typeof(ParticleSystem), typeof(particleBlood));
			PoolManager pool = B.Obj("PoolManager").AddComponent<PoolManager>();
			pool.objectPrefabs = Actors.Blood();
			pool.amountToBuffer = new[] { 12, 12, 24 };
			Actors.ShellParticles();

			// The HUD; the level timer waits for the start. The pad, its pause menu, the fade.
			Actors.Hud();
			GameObject.Find("timerniveau").GetComponent<timerniveau>().enabled = false;
			B.Text("textStartGame", 0.5f, 0.5f, "Waiting for players...", TextAnchor.MiddleCenter);
			GameObject gui = Actors.Pad("GUInetwork", typeof(ScreenTouchNetwork));
			gui.AddComponent<ExitAtStart>();
			B.Obj("planepause", null, new Vector3(0, 0, -2), typeof(MeshRenderer)).renderer.enabled = false;
			gui.GetComponent<ScreenTouchNetwork>().guiPause = Actors.PauseMenu("GUIPauseNetwork", typeof(guipausenetwork));
			gamestartendnetwork fade = B.Obj("fadingplane", null, new Vector3(0, 0, -1), typeof(MeshRenderer), typeof(gamestartendnetwork)).GetComponent<gamestartendnetwork>();
			fade.fadein = true;
			fade.speed = 1;
			fade.prefabguiend = Actors.Results();
			B.Obj("showping", typeof(showping));

			// The host starts the server, the client joins; each spawns its player here.
			createServer server = B.Obj("createServer", null, Vector3.zero, typeof(createServer)).GetComponent<createServer>();
			server.prefabsniper = Register("sniper", NetPlayer());
			B.Obj("landiscovery", typeof(landiscovery));

			GameObject map = B.Obj("mapmanagerNetwork", typeof(NetworkView));
			map.networkView.stateSynchronization = NetworkStateSynchronization.Off;
			mapmanagerNetwork manager = map.AddComponent<mapmanagerNetwork>();
			manager.maxzombie = 6;
			manager.maxcaisse = 2;
			manager.maxcaissebonus = 1;
			manager.prefabcaisse = Array.ConvertAll(Actors.CrateTypes, t => Shared(Actors.Crate(t, false, typeof(caisseFallNetwork))));
			manager.prefabcaissebonus = new[] { Shared(Actors.Crate(1, true, typeof(caisseFallNetwork))), Shared(Actors.Crate(2, true, typeof(caisseFallNetwork))) };
			manager.napalmprefab = Shared(Actors.Napalm(typeof(firenapalmgroundNetwork)));
			manager.prefabzombie = Zombies();

			// Zombies that walk in from beyond the ends climb over before they attack (server only).
			foreach (int side in new[] { -1, 1 })
			{
				GameObject climb = B.Obj("triggerclimb", null, new Vector3(side * 95, 5, 0), typeof(triggerClimbNetwork));
				B.Box(climb, new Vector3(2, 10, 20));
				climb.GetComponent<triggerClimbNetwork>().targets = new[] { new Vector3(side * 92, 15, 0), new Vector3(side * 85, 0, 0) };
			}
		}

		static Transform Register(string name, Transform prefab)
		{
			Network.prefabs[name] = prefab;
			return prefab;
		}

		/// <summary>A prefab the server copies to every peer: one view, no state sent (each peer runs it).</summary>
		static Transform Shared(Transform prefab)
		{
			prefab.gameObject.AddComponent<NetworkView>().stateSynchronization = NetworkStateSynchronization.Off;
			return Register(prefab.name, prefab);
		}

		/// <summary>Adds the views of a moving actor: one for its script's state, one for its interpolated position.</summary>
		static NetworkInterpolatedTransform Views(Transform prefab, Component state)
		{
			NetworkView first = prefab.gameObject.AddComponent<NetworkView>();
			first.observed = state;
			NetworkInterpolatedTransform move = prefab.gameObject.AddComponent<NetworkInterpolatedTransform>();
			prefab.gameObject.AddComponent<NetworkView>().observed = move;
			return move;
		}

		/// <summary>The networked player: the solo character with playerStateNetwork and its views.</summary>
		static Transform NetPlayer()
		{
			Transform p = Actors.Character(Perso, typeof(playerStateNetwork));
			playerStateNetwork state = p.GetComponent<playerStateNetwork>();
			state.networkinterpolate = Views(p, state);
			return p;
		}

		/// <summary>
		/// The zombies by the index mapmanagerNetwork spawns them with, idChar as it counts them: 0-1
		/// the regular ones (not counted, they climb), 2 fast, 3 medium, 4 bones, 5 jumping, 6 baby,
		/// 7 the boss.
		/// </summary>
		static Transform[] Zombies()
		{
			GameObject[] z =
			{
				Actors.Zombie("zombiebonesattack 1", typeof(zombienetwork), 5, 100, 10, 2, climbScript: typeof(zombiespawnbehaviourNetwork)),
				Actors.Zombie("zombiebonesattack 2", typeof(zombienetwork), 6, 120, 10, 2, climbScript: typeof(zombiespawnbehaviourNetwork)),
				Actors.Zombie("zombiefast", typeof(zombienetwork), 15, 150, 10, 2),
				Actors.Zombie("zombiemedium", typeof(zombienetwork), 2, 350, 30, 2),
				Actors.Zombie("zombiebonesfast", typeof(zombienetwork), 2.5f, 800, 50, 3),
				Actors.Zombie("zombiejump", typeof(zombiejumpnetwork), 8, 200, 20, 2, distattack: 6),
				Actors.Zombie("zombiebaby", typeof(zombienetwork), 10, 60, 5, 1, 0.6f),
				Actors.Zombie("zombieboss", typeof(zombiejumpnetwork), 6, 3000, 60, 2, 2, 10),
			};
			int[] idChar = { -1, -1, 1, 0, 2, 3, 4, 5 };
			Transform[] prefabs = new Transform[z.Length];
			for (int i = 0; i < z.Length; i++)
			{
				character c = z[i].GetComponent<character>();
				c.idChar = idChar[i];
				Actors.Set(c, "networkinterpolated", Views(z[i].transform, c));
				prefabs[i] = Register(z[i].name, z[i].transform);
			}
			return prefabs;
		}
	}
}
