// Stand-in for UnityEngine's object model: Object (with Unity's null and bool rules for destroyed
// objects), GameObject, Component, Behaviour, MonoBehaviour (Invoke, coroutines, messages),
// Transform, the inspector attributes, Debug, Time, Screen, Random, PlayerPrefs and Application.
// The frame loop that drives them is PlayerLoop (Loop.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public class RPC : Attribute { }

	public enum Space { World, Self }

	public class Object
	{
		internal bool destroyed;
		private string objName;
		static int nextId = 1;
		internal readonly int instanceId = nextId++;

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return instanceId; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { PlayerLoop.Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { PlayerLoop.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { PlayerLoop.DestroyNow(obj); }
		public static Object Instantiate(Object original) { return Clone.Make(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone.Make(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone.Make(original, null, null); }
		/// <summary>Active scene objects of that type (GameObjects themselves for GameObject), in an array of that type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<GameObject> live = PlayerLoop.Objects().Where(g => g.active);
			Object[] found = (type == typeof(GameObject) ? live.Cast<Object>() : live.SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c))).ToArray();
			Array typed = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool isPrefab;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { go = this });
			PlayerLoop.Register(this);
		}
		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		// Unity 3 rules: each object keeps its own flag; SetActiveRecursively sets a whole branch.
		public bool active
		{
			get { return selfActive && !destroyed; }
			set { PlayerLoop.SetActive(this, value); }
		}
		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in transform.SelfAndDescendants().ToList()) PlayerLoop.SetActive(t.gameObject, state);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			PlayerLoop.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : class { return components.FirstOrDefault(c => !c.destroyed && c is T) as T; }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && PlayerLoop.HasTypeName(c.GetType(), type)); }
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() where T : class { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type) { return transform.GetComponentsInChildren(type); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject g in PlayerLoop.Objects())
					if (g.active && g.transform.parent == null && g.name == parts[0])
					{
						Transform t = g.transform.Find(parts[1]);
						if (t != null && t.gameObject.active) return t.gameObject;
					}
				return null;
			}
			return PlayerLoop.Objects().FirstOrDefault(g => g.active && g.name == name);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return PlayerLoop.Objects().Where(g => g.active && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public Component[] GetComponents(Type type) { return go.GetComponents(type); }
		public Component[] GetComponentsInChildren(Type type)
		{
			return transform.SelfAndDescendants().SelectMany(t => t.gameObject.GetComponents(type)).ToArray();
		}

		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public Camera camera { get { return go.camera; } }
		public GUIText guiText { get { return go.guiText; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public NetworkView networkView { get { return go.networkView; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set { PlayerLoop.SetEnabled(this, value); }
		}
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object waitingOn;
		internal float wakeAt;
		internal int frame;
		internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string method, float time) { PlayerLoop.AddInvoke(this, method, time); }

		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string method)
		{
			MethodInfo m = PlayerLoop.FindMethod(GetType(), method, 0);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p; rotation = r;
			}
		}
		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => !c.destroyed && c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform c in children.ToList())
				foreach (Transform d in c.SelfAndDescendants()) yield return d;
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(Vector3 v) { Translate(v, Space.Self); }
		public void Translate(Vector3 v, Space space) { position += space == Space.World ? v : TransformDirection(v); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
	}

	public static class Debug
	{
		public static void Log(object message) { PlayerLoop.Print(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Draws nothing in this stub, while Unity shows the line in the editor's scene view.
		/// </summary>
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
	}

	public static class Time
	{
		public static float timeScale = 1;
		internal static float scaledTime, unscaledTime, frameStep;
		public static float deltaTime { get { return frameStep * timeScale; } }
		public static float time { get { return scaledTime; } }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 800 by 480 in this stub, whatever the display; Unity reports the
		/// real window or device size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static int seed { set { rng = new System.Random(value); } }
		public static float value { get { return (float)rng.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// Never returns max exactly in this stub, because NextDouble stays below 1, while Unity's
		/// float Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static int RandomRange(int min, int max) { return Range(min, max); }
		public static float RandomRange(float min, float max) { return Range(min, max); }
	}

	/// <summary>Kept in a file (PLAYERPREFS_FILE, else playerprefs.txt in the working folder), one key=value a line.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		public static string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		static Dictionary<string, string> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, string>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						int i = line.IndexOf('=');
						if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
					}
			}
			return values;
		}
		/// <summary>Forgets what was read, so the next call reads the file again.</summary>
		public static void Reload() { values = null; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v; int i;
			return Values().TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value); }
		/// <summary>
		/// Every set rewrites the whole file at once in this stub; Unity keeps changes in memory
		/// until Save is called or the application quits.
		/// </summary>
		static void Set(string key, string value) { Values()[key] = value; Save(); }
		public static void Save()
		{
			File.WriteAllLines(file, Values().Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value)));
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return PlayerLoop.loadedLevel; } }
		public static bool isPlaying { get { return true; } }
		public static void LoadLevel(int index) { PlayerLoop.pendingLevel = index; }
		/// <summary>
		/// Prints and raises the loop's quit flag in this stub, so the process ends only when its
		/// loop stops, while a Unity player closes the application.
		/// </summary>
		public static void Quit() { PlayerLoop.Print("Application.Quit"); PlayerLoop.quit = true; }
		/// <summary>
		/// Only prints the address in this stub, while Unity opens it in the browser or in an app
		/// that handles it.
		/// </summary>
		public static void OpenURL(string url) { PlayerLoop.Print("OpenURL " + url); }
	}
}
