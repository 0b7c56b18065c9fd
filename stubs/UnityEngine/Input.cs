// Stand-in for UnityEngine.Input: touches, key releases and the mouse position, fed by the start
// (player/) frame by frame through Input.Feed* and cleared after each frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Escape = 27, Space = 32, Mouse0 = 323 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly Dictionary<int, Touch> fingers = new Dictionary<int, Touch>();
		static readonly HashSet<string> keysUp = new HashSet<string>();
		public static Vector3 mousePosition;

		public static Touch[] touches { get { return fingers.Values.OrderBy(t => t.fingerId).ToArray(); } }
		public static int touchCount { get { return fingers.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyUp(string name) { return keysUp.Contains(name); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key.ToString()); }

		/// <summary>A finger goes down, moves or lifts at a screen point during the next frame.</summary>
		public static void FeedTouch(int fingerId, TouchPhase phase, Vector2 position)
		{
			fingers[fingerId] = new Touch { fingerId = fingerId, phase = phase, position = position };
		}
		/// <summary>A key ("Escape", "mouse 0") is released during the next frame.</summary>
		public static void FeedKeyUp(string name) { keysUp.Add(name); }

		internal static void EndFrame()
		{
			keysUp.Clear();
			foreach (Touch t in fingers.Values.ToList())
			{
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) fingers.Remove(t.fingerId);
				else { Touch s = t; s.phase = TouchPhase.Stationary; fingers[t.fingerId] = s; }
			}
		}
		internal static void Clear() { fingers.Clear(); keysUp.Clear(); }
	}
}
