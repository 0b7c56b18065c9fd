// The start: does what the Unity player does for this game. Usage:
//   player [--scene N] [--old-menu] [--seed N] [--prefs FILE] [--join IP] [SCRIPT]
// --join IP plays the LAN level (scene 2) as the client of the host at IP, as the menu's Join does.
// The input script is the file SCRIPT, or standard input; the run ends on Application.Quit or
// at the end of the script.
using System;
using System.IO;
using UnityEngine;

namespace Start
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int scene = 0;
			string script = null;
			// The LAN host the game dials unless the join screen says otherwise: this machine. The
			// address written in staticvar names a LAN that these machines may not reach.
			staticvar.ipConnect = "127.0.0.1";
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--scene": scene = int.Parse(args[++i]); break;
					case "--old-menu": Scenes.oldMenu = true; break;
					case "--seed": UnityEngine.Random.seed = int.Parse(args[++i]); break;
					case "--prefs": PlayerPrefs.file = args[++i]; PlayerPrefs.Reload(); break;
					case "--join": staticvar.isServer = false; staticvar.ipConnect = args[++i]; scene = 2; break;
					default: script = args[i]; break;
				}
			}
			Console.Out.Flush();
			TextWriter output = Console.Out;
			Session session = new Session(output);
			try
			{
				session.Begin(scene);
				using (TextReader input = script == null ? Console.In : new StreamReader(script))
					session.Play(input);
			}
			catch (ArgumentException e) { Console.Error.WriteLine("player: " + e.Message); return 2; }
			finally { Network.Disconnect(); }
			return 0;
		}
	}
}
