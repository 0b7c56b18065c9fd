// Helpers the scene builders share: objects in a hierarchy, GUI elements at viewport positions,
// blank placeholder art, box colliders and animation clips, with the values the inspector holds.
using System;
using UnityEngine;

namespace Start
{
	public static class Build
	{
		public static GameObject Obj(string name, Transform parent, Vector3 localPosition, params Type[] components)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = localPosition;
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}
		public static GameObject Obj(string name, params Type[] components) { return Obj(name, null, Vector3.zero, components); }

		/// <summary>A blank placeholder for a texture of the art.</summary>
		public static Texture Tex(string name) { return new Texture(name); }

		/// <summary>A GUITexture at viewport (x, y) covering the pixel rectangle inset around it.</summary>
		public static GUITexture Button(string name, float x, float y, Rect inset, Texture texture)
		{
			GameObject go = Obj(name, null, new Vector3(x, y, 0), typeof(GUITexture));
			go.transform.localScale = Vector3.zero;
			GUITexture t = go.guiTexture;
			t.pixelInset = inset;
			t.texture = texture;
			return t;
		}

		/// <summary>A GUIText at viewport (x, y).</summary>
		public static GUIText Text(string name, float x, float y, string text, TextAnchor anchor)
		{
			GUIText t = Obj(name, null, new Vector3(x, y, 0), typeof(GUIText)).guiText;
			t.text = text;
			t.anchor = anchor;
			return t;
		}

		public static BoxCollider Box(GameObject go, Vector3 size)
		{
			BoxCollider b = go.AddComponent<BoxCollider>();
			b.size = size;
			return b;
		}

		/// <summary>An Animation with clips of the given lengths; names ending in '*' loop.</summary>
		public static Animation Anim(GameObject go, params object[] clips)
		{
			Animation a = go.AddComponent<Animation>();
			for (int i = 0; i + 1 < clips.Length; i += 2)
			{
				string name = (string)clips[i];
				bool loop = name.EndsWith("*");
				name = name.TrimEnd('*');
				a.AddClip(new AnimationClip(Convert.ToSingle(clips[i + 1]), loop ? WrapMode.Loop : WrapMode.Once) { name = name }, name);
			}
			return a;
		}
	}
}
