using UnityEngine;

namespace Start
{
	public static class Scene0
	{
		public static void Build(bool oldMenu)
		{
			Debug.Log("scene 0 is not built yet");
		}
	}
}
