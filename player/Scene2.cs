using UnityEngine;

namespace Start
{
	public static class Scene2
	{
		public static void Build()
		{
			Debug.Log("scene 2 is not built yet");
		}
	}
}
