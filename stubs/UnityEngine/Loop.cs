// Stand-in for the Unity player loop: keeps the live objects, calls Awake / OnEnable / Start /
// Update / LateUpdate / OnGUI / OnDisable / OnDestroy in Unity's order, runs Invoke timers and
// coroutines, delivers messages by name, destroys at the end of the frame and loads scenes through
// the builder that the start (player/) registers. Instantiate's cloning is Clone, below.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		/// <summary>Seconds of one frame, unscaled.</summary>
		public static float step = 0.02f;
		/// <summary>Builds scene N (its objects and prefabs); set by the start.</summary>
		public static Action<int> SceneBuilder;
		/// <summary>Where Debug.Log and the loop's own lines go.</summary>
		public static Action<string> Output = Console.WriteLine;
		public static bool quit;
		public static int loadedLevel = -1;
		internal static int pendingLevel = -1;

		static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static int deferDepth;
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		class Invocation { public MonoBehaviour owner; public string method; public float due; }
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void Print(string line) { Output(line); }

		/// <summary>Forgets every object and timer, and puts time back to zero (a new run).</summary>
		public static void Reset()
		{
			all.Clear(); pendingAwake.Clear(); toDestroy.Clear(); invokes.Clear(); coroutines.Clear();
			deferDepth = 0; quit = false; loadedLevel = -1; pendingLevel = -1;
			Time.timeScale = 1; Time.scaledTime = 0; Time.unscaledTime = 0; Time.frameCount = 0;
			Input.Clear(); GUI.Clear(); Physics.Clear();
		}

		/// <summary>The scene's objects (prefabs and destroyed ones left out), as a list taken now.</summary>
		public static IEnumerable<GameObject> Objects() { return all.Where(g => !g.isPrefab && !g.destroyed).ToList(); }

		internal static void Register(GameObject go) { all.Add(go); }

		/// <summary>The GameObject itself, or the one a component is on.</summary>
		internal static GameObject GameObjectOf(Object o) { return o is Component ? ((Component)o).gameObject : o as GameObject; }

		/// <summary>Takes a built hierarchy out of the scene: it becomes a prefab that only Instantiate copies.</summary>
		public static T Prefab<T>(T root) where T : Object
		{
			GameObject go = GameObjectOf(root);
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				t.gameObject.isPrefab = true;
				pendingAwake.RemoveAll(m => m.go == t.gameObject);
			}
			return root;
		}

		internal static void BeginDefer() { deferDepth++; }
		internal static void EndDefer()
		{
			if (--deferDepth > 0) return;
			List<MonoBehaviour> list = pendingAwake.ToList();
			pendingAwake.Clear();
			foreach (MonoBehaviour m in list) Wake(m);
		}

		internal static void Added(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m == null) return;
			if (deferDepth > 0) pendingAwake.Add(m); else Wake(m);
		}

		static void Wake(MonoBehaviour m)
		{
			if (m.awoken || m.destroyed || !m.go.active || m.go.isPrefab) return;
			m.awoken = true;
			Call(m, "Awake");
			if (m.isEnabled && !m.destroyed) Call(m, "OnEnable");
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.selfActive == value) return;
			go.selfActive = value;
			if (go.isPrefab) return;
			foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (value)
				{
					if (!m.awoken) { if (deferDepth > 0) pendingAwake.Add(m); else Wake(m); }
					else if (m.isEnabled) Call(m, "OnEnable");
				}
				else if (m.awoken && m.isEnabled)
				{
					coroutines.RemoveAll(c => c.owner == m);
					Call(m, "OnDisable");
				}
			}
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.isEnabled == value) return;
			b.isEnabled = value;
			MonoBehaviour m = b as MonoBehaviour;
			if (m != null && m.awoken && m.go.active && !m.go.isPrefab) Call(m, value ? "OnEnable" : "OnDisable");
		}

		internal static bool HasTypeName(Type t, string name)
		{
			if (t.GetInterfaces().Any(i => i.Name == name)) return true;
			for (; t != null; t = t.BaseType) if (t.Name == name) return true;
			return false;
		}

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args);
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a script's method by name; an exception is printed and the frame goes on, as in Unity.</summary>
		internal static object Call(MonoBehaviour m, string name, params object[] args)
		{
			MethodInfo mi = FindMethod(m.GetType(), name, args.Length);
			if (mi == null && args.Length > 0) { mi = FindMethod(m.GetType(), name, 0); args = new object[0]; }
			if (mi == null) return null;
			try
			{
				object r = mi.Invoke(m, args);
				if (r is IEnumerator && mi.ReturnType == typeof(IEnumerator)) StartCoroutine(m, (IEnumerator)r);
				return r;
			}
			catch (TargetInvocationException e) { Report(e.InnerException, m.GetType().Name + "." + name); }
			catch (ArgumentException e) { Report(e, m.GetType().Name + "." + name); }
			return null;
		}

		internal static void Report(Exception e, string where)
		{
			string frame = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) ?? "";
			Print(e.GetType().Name + ": " + e.Message + " (in " + where + ") " + frame);
		}

		/// <summary>A message to every script on one object, as SendMessage; disabled scripts get it too.</summary>
		public static void Send(GameObject go, string name, object[] args)
		{
			if (go == null) return;
			foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
				if (!m.destroyed && m.awoken) Call(m, name, args ?? new object[0]);
		}

		/// <summary>A message to every script of the scene (OnServerInitialized, OnPlayerConnected, ...).</summary>
		public static void Broadcast(string name, params object[] args)
		{
			foreach (GameObject go in Objects()) if (go.active) Send(go, name, args);
		}

		internal static void AddInvoke(MonoBehaviour m, string method, float time)
		{
			invokes.Add(new Invocation { owner = m, method = method, due = Time.time + time });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = m };
			StepCoroutine(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		static void StepCoroutine(Coroutine c)
		{
			c.waitingOn = null;
			c.wakeAt = 0;
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { c.done = true; Report(e, c.owner.GetType().Name + " coroutine"); return; }
			object y = c.routine.Current;
			if (y is WaitForSeconds) c.wakeAt = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is Coroutine) c.waitingOn = y;
			else if (y is IEnumerator) c.waitingOn = StartCoroutine(c.owner, (IEnumerator)y);
			c.frame = Time.frameCount;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return Objects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}
		static bool Running(MonoBehaviour m) { return !m.destroyed && m.awoken && m.isEnabled && m.go.active; }

		/// <summary>Runs one frame: Start, physics, Update, Invoke, coroutines, animation, LateUpdate, OnGUI, destroys, level load.</summary>
		public static void Frame()
		{
			// Every frame moves time forward by exactly step seconds, however much wall-clock time
			// passes, while Unity measures the real time between frames.
			Time.frameStep = step;
			Time.unscaledTime += step;
			Time.scaledTime += step * Time.timeScale;
			Time.frameCount++;
			Network.Poll();

			foreach (MonoBehaviour m in Live())
				if (Running(m) && !m.started) { m.started = true; Call(m, "Start"); }
			Physics.Step(Time.deltaTime);
			foreach (MonoBehaviour m in Live()) if (Running(m) && m.started) Call(m, "Update");
			foreach (Invocation i in invokes.ToList())
			{
				if (i.due > Time.time + 1e-5f || !invokes.Contains(i)) continue;
				invokes.Remove(i);
				if (!i.owner.destroyed) Call(i.owner, i.method);
			}
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || c.owner.destroyed) { coroutines.Remove(c); continue; }
				if (c.frame == Time.frameCount || (c.waitingOn != null && !((Coroutine)c.waitingOn).done)) continue;
				if (c.waitingOn == null && Time.time + 1e-5f < c.wakeAt) continue;
				StepCoroutine(c);
				if (c.done) coroutines.Remove(c);
			}
			foreach (Animation a in Objects().Where(g => g.active).SelectMany(g => g.components.OfType<Animation>()).ToList())
				a.Advance(Time.deltaTime);
			foreach (MonoBehaviour m in Live()) if (Running(m) && m.started) Call(m, "LateUpdate");
			GUI.Clear();
			// OnGUI is called once per frame here, after the GUI state is cleared; Unity calls it
			// several times a frame, once for each GUI event such as layout and repaint.
			foreach (MonoBehaviour m in Live()) if (Running(m)) Call(m, "OnGUI");

			foreach (KeyValuePair<Object, float> d in toDestroy.ToList())
				if (d.Value <= Time.time + 1e-5f) { toDestroy.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
			Network.SendStates();
			if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; LoadScene(level); }
		}

		/// <summary>Destroys the current scene and builds scene N, whose objects wake once it all stands.</summary>
		public static void LoadScene(int level)
		{
			// Every root object in the list is destroyed, prefabs included, and the scene builder
			// then makes them again; nothing here keeps an object alive across the load the way
			// Unity does for objects marked DontDestroyOnLoad.
			foreach (GameObject go in all.ToList()) if (go.transform.parent == null) DestroyNow(go);
			toDestroy.Clear();
			loadedLevel = level;
			Print("[scene] loading level " + level);
			BeginDefer();
			try { SceneBuilder(level); Network.NumberSceneViews(); }
			finally { EndDefer(); }
		}

		internal static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null)) return;
			toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (obj is Transform) go = ((Transform)obj).gameObject;
			if (go == null) { RemoveComponent((Component)obj); return; }
			List<Transform> branch = go.transform.SelfAndDescendants().ToList();
			foreach (Transform t in branch)
				foreach (Component c in t.gameObject.components.ToList())
				{
					MonoBehaviour m = c as MonoBehaviour;
					if (m != null && m.awoken && m.isEnabled && t.gameObject.selfActive) Call(m, "OnDisable");
				}
			foreach (Transform t in branch)
				foreach (Component c in t.gameObject.components.ToList())
				{
					MonoBehaviour m = c as MonoBehaviour;
					if (m != null && m.awoken) Call(m, "OnDestroy");
					c.destroyed = true;
					if (c is Collider) Physics.Forget((Collider)c);
				}
			foreach (Transform t in branch) { t.gameObject.destroyed = true; all.Remove(t.gameObject); }
			if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
			invokes.RemoveAll(i => i.owner.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
		}

		static void RemoveComponent(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null && m.awoken)
			{
				if (m.isEnabled && m.go.active) Call(m, "OnDisable");
				Call(m, "OnDestroy");
			}
			c.destroyed = true;
			c.go.components.Remove(c);
			if (c is Collider) Physics.Forget((Collider)c);
		}
	}

	/// <summary>Instantiate: copies a hierarchy with its components' values, pointing references inside it at the copy.</summary>
	internal static class Clone
	{
		internal static Object Make(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = PlayerLoop.GameObjectOf(original);
			Dictionary<object, object> map = new Dictionary<object, object>();
			PlayerLoop.BeginDefer();
			try
			{
				GameObject root = CopyTree(src.transform, null, map);
				root.name = src.name + "(Clone)";
				foreach (KeyValuePair<object, object> kv in map.ToList())
					if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
				if (position.HasValue) root.transform.localPos = position.Value;
				if (rotation.HasValue) root.transform.localRot = rotation.Value;
				return (Object)map[original];
			}
			finally { PlayerLoop.EndDefer(); }
		}

		static GameObject CopyTree(Transform src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name);
			GameObject s = src.gameObject;
			go.layer = s.layer; go.tag = s.tag; go.selfActive = s.selfActive;
			Transform t = go.transform;
			t.localPos = src.localPos; t.localRot = src.localRot; t.localScl = src.localScl;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			map[s] = go; map[src] = t;
			foreach (Component c in s.components.Skip(1).Where(c => !c.destroyed))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.children.ToList()) CopyTree(child, t, map);
			foreach (Component c in go.components.Skip(1)) PlayerLoop.Added(c);
			return go;
		}

		/// <summary>Engine parts and plain data classes are copied whole; a script keeps only what Unity serializes.</summary>
		static bool IsEngine(Type t) { return !typeof(MonoBehaviour).IsAssignableFrom(t) || t.Namespace == "UnityEngine"; }

		internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			Type stop = src is MonoBehaviour ? typeof(MonoBehaviour) : src is Behaviour ? typeof(Behaviour) : src is Component ? typeof(Component) : typeof(object);
			if (src is Behaviour) ((Behaviour)dst).isEnabled = ((Behaviour)src).isEnabled;
			bool engine = IsEngine(src.GetType());
			for (Type t = src.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && !((f.IsPublic && (f.Attributes & FieldAttributes.NotSerialized) == 0) || f.IsDefined(typeof(SerializeField), false))) continue;
					object value;
					if (Map(f.GetValue(src), f.FieldType, map, engine, out value)) f.SetValue(dst, value);
				}
			if (src is Animation) ((Animation)dst).CopyStates((Animation)src, map);
		}

		static bool Map(object v, Type type, Dictionary<object, object> map, bool engine, out object result)
		{
			result = v;
			// A null field stays null in the copy; Unity's serializer gives a script's null array,
			// list or serializable-class field a new empty value when it instantiates.
			if (v == null) return true;
			Type vt = v.GetType();
			if (v is Object) { object m; if (map.TryGetValue(v, out m)) result = m; return true; }
			if (vt.IsPrimitive || vt.IsEnum || v is string || vt.IsValueType) return true;
			if (vt.IsArray)
			{
				Array a = (Array)v, copy = Array.CreateInstance(vt.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e; if (Map(a.GetValue(i), vt.GetElementType(), map, engine, out e)) copy.SetValue(e, i); }
				result = copy; return true;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = vt.GetGenericArguments()[0];
				if (!engine && et.IsInterface) return false;
				IList l = (IList)v, copy = (IList)Activator.CreateInstance(vt);
				foreach (object e in l) { object m; if (Map(e, et, map, engine, out m)) copy.Add(m); }
				result = copy; return true;
			}
			if (engine) return true;
			if (type.IsInterface || !vt.IsDefined(typeof(SerializableAttribute), false) || type == typeof(object)) return false;
			object obj = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(vt, true) : RuntimeHelpers.GetUninitializedObject(vt);
			CopyFields(v, obj, map);
			result = obj;
			return true;
		}
	}
}
