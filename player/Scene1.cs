using UnityEngine;

namespace Start
{
	public static class Scene1
	{
		public static void Build()
		{
			Debug.Log("scene 1 is not built yet");
		}
	}
}
