// The scenes of the build, by index: 0 main menu, 1 solo survival level, 2 LAN level.
using System;
using UnityEngine;

namespace Start
{
	public static class Scenes
	{
		/// <summary>Scene 0 with the older three-step menu (mainmenu) instead of mainmenu2.</summary>
		public static bool oldMenu;

		public static void Build(int level)
		{
			switch (level)
			{
				case 0: Scene0.Build(oldMenu); break;
				case 1: Scene1.Build(); break;
				case 2: Scene2.Build(); break;
				default: throw new ArgumentException("no scene " + level + " in the build");
			}
		}
	}
}
