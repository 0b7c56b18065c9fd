// The start's run: loads the first scene, then plays the input script one command a line while
// the frame loop runs, and prints what the game shows. Commands:
//   wait S | frames N | tap NAME | tap X Y | hold NAME|X Y | move NAME|X Y | release [NAME|X Y]
//   key Escape | type TEXT | show | look | quit        (# starts a comment)
// A NAME is an on-screen GUI element, or a thing of the world with a collider (seen by the camera).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Start
{
	public class Session
	{
		readonly TextWriter output;
		readonly List<int> held = new List<int>();
		int nextFinger;
		int heardShown;

		public Session(TextWriter output)
		{
			this.output = output;
			PlayerLoop.Reset();
			PlayerLoop.Output = line => { lock (output) output.WriteLine(line); };
			PlayerLoop.SceneBuilder = Scenes.Build;
			AudioSource.heard.Clear();
		}

		public bool Ended { get { return PlayerLoop.quit; } }

		/// <summary>Loads scene N, as the player does with the first scene of the build.</summary>
		public void Begin(int level) { PlayerLoop.LoadScene(level); }

		public void Frames(int n) { for (int i = 0; i < n && !PlayerLoop.quit; i++) { PlayerLoop.Frame(); Pace(); } }

		/// <summary>While connected to other processes, frames keep to real time (a step each), as the player's do.</summary>
		public bool paceNetwork = true;
		readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		double due;
		bool Networked { get { return paceNetwork && Network.peerType != NetworkPeerType.Disconnected; } }
		void Pace()
		{
			double now = clock.Elapsed.TotalSeconds;
			if (!Networked || now - due > 0.25) { due = now; return; }
			due += PlayerLoop.step;
			if (due > now) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(due - now));
		}
		public void Wait(float seconds) { Frames(Math.Max(1, (int)Math.Round(seconds / PlayerLoop.step))); }

		/// <summary>Plays every line of an input script; while connected, frames go on as the next line is awaited.</summary>
		public void Play(TextReader script)
		{
			System.Collections.Concurrent.BlockingCollection<string> lines = new System.Collections.Concurrent.BlockingCollection<string>();
			new System.Threading.Thread(() =>
			{
				string l;
				while ((l = script.ReadLine()) != null) lines.Add(l);
				lines.CompleteAdding();
			}) { IsBackground = true }.Start();
			string line;
			while (!PlayerLoop.quit)
			{
				if (lines.TryTake(out line, Networked ? 0 : -1)) Command(line);
				else if (lines.IsCompleted) break;
				// Each pass runs a frame: while connected the game goes on between input lines, and a scene
				// just loaded gets its first frame at once, as in the player (the LAN level starts or joins there).
				Frames(1);
			}
		}

		public void Command(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return;
			string[] w = line.Split(new[] { ' ' }, 2);
			string arg = w.Length > 1 ? w[1].Trim() : "";
			switch (w[0])
			{
				case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "frames": Frames(int.Parse(arg)); break;
				case "tap": Hold(Point(arg)); Release(""); break;
				case "hold": Hold(Point(arg)); break;
				case "move":
					{
						if (held.Count == 0) throw new InvalidOperationException("move: no finger is held");
						Vector2 p = Point(arg);
						Input.mousePosition = p;
						Input.FeedTouch(held.Last(), TouchPhase.Moved, p);
						Frames(1);
						break;
					}
				case "release": Release(arg); break;
				case "key": Input.FeedKeyUp(arg); Frames(1); break;
				case "type": GUI.typed = arg; Frames(1); break;
				case "show": Show(); break;
				case "look": Look(); break;
				case "quit": PlayerLoop.quit = true; break;
				default: throw new ArgumentException("unknown command: " + line);
			}
		}

		/// <summary>A new finger goes down at the point for a frame.</summary>
		void Hold(Vector2 p)
		{
			int f = nextFinger++;
			held.Add(f);
			Input.mousePosition = p;
			Input.FeedTouch(f, TouchPhase.Began, p);
			Frames(1);
		}

		/// <summary>The last finger down lifts, where it is or at the named point, for a frame: a touch end and a mouse 0 release.</summary>
		void Release(string arg)
		{
			if (held.Count == 0) throw new InvalidOperationException("release: no finger is held");
			int f = held.Last();
			Touch t = Input.touches.FirstOrDefault(x => x.fingerId == f);
			Vector2 p = arg.Length > 0 ? Point(arg) : t.position;
			held.Remove(f);
			Input.mousePosition = p;
			Input.FeedTouch(f, TouchPhase.Ended, p);
			Input.FeedKeyUp("mouse 0");
			Frames(1);
		}

		/// <summary>A screen point: "X Y" in pixels, or the centre of the named on-screen element.</summary>
		public static Vector2 Point(string arg)
		{
			string[] xy = arg.Split(' ');
			float x, y;
			if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
				return new Vector2(x, y);
			GUIElement e = Element(arg);
			if (e == null)
			{
				// A thing of the world (a crate, say): where the main camera shows its collider's centre.
				Collider c = PlayerLoop.Objects().Where(g => g.active && (g.name == arg || g.name == arg + "(Clone)"))
					.Select(g => g.collider).FirstOrDefault(x => x != null);
				if (c == null || Camera.main == null) throw new ArgumentException("nothing on screen is named " + arg);
				Vector3 p = Camera.main.WorldToScreenPoint(c.bounds.center);
				return new Vector2(p.x, p.y);
			}
			Rect r = e.GetScreenRect();
			return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
		}

		/// <summary>What the main camera shows of the world: each top object with a visible textured part, where it stands, what it wears.</summary>
		public void Look()
		{
			Camera cam = Camera.main;
			List<string> lines = new List<string> { "[look]" + (cam == null ? " no camera" : "") };
			if (cam != null)
				foreach (GameObject g in PlayerLoop.Objects().Where(g => g.active && g.transform.parent == null))
				{
					Renderer r = g.GetComponentsInChildren(typeof(Renderer)).Cast<Renderer>()
						.FirstOrDefault(x => x.enabled && x.gameObject.active && x.sharedMaterial.mainTexture != null);
					Vector3 p = g.transform.position, s = cam.WorldToScreenPoint(p);
					if (r == null || s.z <= 0 || s.x < 0 || s.x > Screen.width || s.y < 0 || s.y > Screen.height) continue;
					lines.Add(string.Format(CultureInfo.InvariantCulture, "  sees {0} at {1:F1},{2:F1} [{3}]", g.name, p.x, p.y, r.sharedMaterial.mainTexture.name));
				}
			foreach (string l in lines) PlayerLoop.Print(l);
		}

		public static GUIElement Element(string name)
		{
			IEnumerable<GUIElement> all = PlayerLoop.Objects().Where(g => g.active && g.name == name)
				.SelectMany(g => g.GetComponents<GUIElement>());
			return all.FirstOrDefault(e => e.enabled) ?? all.FirstOrDefault();
		}

		/// <summary>An element some of whose rectangle lies on the screen (menus slide hidden buttons off it).</summary>
		static bool OnScreen(GUIElement e)
		{
			Rect r = e.GetScreenRect();
			return r.xMax > 0 && r.x < Screen.width && r.yMax > 0 && r.y < Screen.height;
		}

		/// <summary>What is on screen: enabled GUITexts with their text, enabled GUITextures, OnGUI labels, sounds heard.</summary>
		public void Show()
		{
			List<string> lines = new List<string>();
			lines.Add(string.Format(CultureInfo.InvariantCulture, "[show] level {0} t={1:F2}", Application.loadedLevel, Time.realtimeSinceStartup));
			foreach (GameObject g in PlayerLoop.Objects().Where(g => g.active))
				foreach (GUIElement e in g.GetComponents<GUIElement>().Where(e => e.enabled && OnScreen(e)))
				{
					GUITexture tex = e as GUITexture;
					lines.Add(e is GUIText ? "  text " + g.name + " \"" + ((GUIText)e).text + "\""
						: "  button " + g.name + (tex.texture != null ? " [" + tex.texture.name + "]" : ""));
				}
			foreach (string d in GUI.drawn) lines.Add("  " + d);
			List<string> heard = AudioSource.heard.Skip(heardShown).ToList();
			heardShown = AudioSource.heard.Count;
			if (heard.Count > 0) lines.Add("  sounds " + string.Join(", ", heard.GroupBy(s => s).Select(s => s.Key + " x" + s.Count())));
			foreach (string l in lines) PlayerLoop.Print(l);
		}
	}
}
