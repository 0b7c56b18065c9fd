// Stand-in for what UnityEngine shows and plays: Renderer/Material/Mesh, GUIText/GUITexture with
// their screen rectangles and HitTest, Camera (ScreenPointToRay), GUI/GUILayout (labels and the
// text field are recorded for the start's `show`), Animation with states that run for their
// length, AudioSource, ParticleSystem and Gizmos. Nothing is drawn: the start prints instead.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TransparencySortMode { Default, Perspective, Orthographic }
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend, Additive }
	public enum QueueMode { CompleteOthers, PlayNow }

	public class Texture : Object
	{
		public int width = 64, height = 64;
		public Texture() { name = "texture"; }
		public Texture(string name) { this.name = name; }
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(string name) : base(name) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		/// <summary>The renderer this copy was made for; a copy of that renderer shares it until it asks for its own.</summary>
		internal Renderer owner;
		public Material() { name = "material"; }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared = new Material();
		/// <summary>As in Unity, reading material gives this renderer its own copy of the shared one (an Instantiate copy shares it until then).</summary>
		public Material material
		{
			get { if (shared.owner != this) shared = new Material(shared) { owner = this }; return shared; }
			set { shared = value; if (value != null) value.owner = this; }
		}
		public Material sharedMaterial { get { return shared; } set { shared = value; } }
	}
	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector2[] uv = new Vector2[0], uv2 = new Vector2[0];
	}
	public class MeshFilter : Component
	{
		Mesh shared = new Mesh();
		bool instanced;
		public Mesh mesh
		{
			get { if (!instanced) { shared = new Mesh { name = shared.name, uv = shared.uv, uv2 = shared.uv2 }; instanced = true; } return shared; }
			set { shared = value; instanced = true; }
		}
		public Mesh sharedMesh { get { return shared; } set { shared = value; instanced = false; } }
	}

	public class GUIElement : Behaviour
	{
		/// <summary>The rectangle on screen, in pixels from the bottom left.</summary>
		public virtual Rect GetScreenRect() { return new Rect(0, 0, 0, 0); }
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
		public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			return new Rect((p.x - s.x / 2) * Screen.width + pixelInset.x, (p.y - s.y / 2) * Screen.height + pixelInset.y,
				s.x * Screen.width + pixelInset.width, s.y * Screen.height + pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public int fontSize = 16;
		public Material material = new Material();
		public override Rect GetScreenRect()
		{
			string[] lines = (text ?? "").Split('\n');
			float w = Math.Max(1, lines.Max(l => l.Length)) * fontSize * 0.6f, h = lines.Length * fontSize * 1.2f;
			Vector3 p = transform.position;
			float x = p.x * Screen.width, y = p.y * Screen.height;
			int col = (int)anchor % 3, row = (int)anchor / 3;
			return new Rect(x - w * col / 2f, y - h + h * row / 2f, w, h);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, depth;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public TransparencySortMode transparencySortMode;
		public static Camera main
		{
			get
			{
				return PlayerLoop.Objects().Where(g => g.active && g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Ray ScreenPointToRay(Vector3 p)
		{
			float nx = p.x / Screen.width * 2 - 1, ny = p.y / Screen.height * 2 - 1;
			float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Ray(transform.position, transform.forward + transform.right * (nx * t * aspect) + transform.up * (ny * t));
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * Math.Max(l.z, 1e-4f);
			return new Vector3((l.x / (t * aspect) + 1) / 2 * Screen.width, (l.y / t + 1) / 2 * Screen.height, l.z);
		}
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
	}

	/// <summary>What OnGUI drew this frame, kept for the start's `show`.</summary>
	public static class GUI
	{
		public static readonly List<string> drawn = new List<string>();
		/// <summary>Text typed by the start; the next TextField takes it as its new value.</summary>
		public static string typed;
		internal static void Clear() { drawn.Clear(); }
		public static void Label(Rect r, string text) { drawn.Add("label \"" + text + "\""); }
		/// <summary>
		/// The style is ignored in this stub, so its font size and alignment change nothing. Unity
		/// draws the label with that style.
		/// </summary>
		public static void Label(Rect r, string text, GUIStyle style) { Label(r, text); }
		public static string TextField(Rect r, string text) { return TextField(r, text, int.MaxValue, null); }
		public static string TextField(Rect r, string text, GUIStyle style) { return TextField(r, text, int.MaxValue, style); }
		public static string TextField(Rect r, string text, int maxLength, GUIStyle style)
		{
			if (typed != null) { text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed; typed = null; }
			drawn.Add("textfield \"" + text + "\"");
			return text;
		}
		public static void DrawTexture(Rect r, Texture t) { drawn.Add(string.Format("texture {0} {1:F0}x{2:F0}", t == null ? "none" : t.name, r.width, r.height)); }
		/// <summary>
		/// The uv rectangle is ignored in this stub and the whole texture is recorded. Unity draws
		/// only that part of the texture.
		/// </summary>
		public static void DrawTextureWithTexCoords(Rect r, Texture t, Rect uv) { DrawTexture(r, t); }
	}
	public static class GUILayout
	{
		public static void Label(string text) { GUI.drawn.Add("label \"" + text + "\""); }
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>
		/// Draws nothing in this stub. Unity draws the line in the Scene view while gizmos are
		/// shown.
		/// </summary>
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawWireSphere(Vector3 c, float r) { }
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public bool mute, loop, playOnAwake = true;
		public float time;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>Every sound that was heard (played while not muted), by object name, for the start's `show`.</summary>
		public static readonly List<string> heard = new List<string>();
		public void Play() { isPlaying = true; time = 0; if (!mute) heard.Add(name); }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public int emitted;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Emit(int count) { emitted += count; }
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		public AnimationClip(float length, WrapMode wrapMode) { this.length = length; this.wrapMode = wrapMode; }
	}

	public class AnimationState
	{
		public string name;
		public int layer;
		public float speed = 1, time, length;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public AnimationClip clip;
		internal readonly List<Transform> mixing = new List<Transform>();
		public void AddMixingTransform(Transform mix) { mixing.Add(mix); }
		/// <summary>
		/// Recursive is ignored in this stub. In Unity, false leaves the children of mix out of the
		/// state.
		/// </summary>
		public void AddMixingTransform(Transform mix, bool recursive) { mixing.Add(mix); }
	}

	/// <summary>Legacy animation: a state plays for its clip's length and stops, unless it loops.</summary>
	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		internal List<AnimationState> states = new List<AnimationState>();
		readonly List<AnimationState> queue = new List<AnimationState>();
		public WrapMode wrapMode;
		public AnimationClip clip;

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public System.Collections.IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }
		public void AddClip(AnimationClip clip, string name)
		{
			states.RemoveAll(s => s.name == name);
			states.Add(new AnimationState { name = name, clip = clip, length = clip.length, wrapMode = clip.wrapMode == WrapMode.Default ? wrapMode : clip.wrapMode });
		}
		public bool isPlaying { get { return states.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in states)
				if (o != s && o.layer == s.layer) { o.enabled = false; o.time = 0; }
			if (!s.enabled) { s.enabled = true; s.time = 0; }
			return true;
		}
		public AnimationState PlayQueued(string name) { return PlayQueued(name, QueueMode.CompleteOthers); }
		public AnimationState PlayQueued(string name, QueueMode mode)
		{
			AnimationState s = this[name];
			if (s == null) return null;
			if (mode == QueueMode.PlayNow || !states.Any(o => o.enabled && o.layer == s.layer)) Play(name);
			else queue.Add(s);
			return s;
		}
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } queue.Clear(); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }

		internal void Advance(float dt)
		{
			if (!enabled) return;
			foreach (AnimationState s in states.Where(s => s.enabled))
			{
				s.time += dt * s.speed;
				if (s.length <= 0 || s.time < s.length) continue;
				WrapMode w = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
				if (w == WrapMode.Loop || w == WrapMode.PingPong) s.time %= s.length;
				else if (w == WrapMode.ClampForever) s.time = s.length;
				else { s.enabled = false; s.time = 0; }
			}
			foreach (AnimationState q in queue.ToList())
				if (!states.Any(o => o.enabled && o.layer == q.layer)) { queue.Remove(q); Play(q.name); }
		}

		internal void CopyStates(Animation src, Dictionary<object, object> map)
		{
			states = src.states.Select(s => new AnimationState
			{
				name = s.name, layer = s.layer, speed = s.speed, time = s.time, length = s.length, enabled = s.enabled,
				wrapMode = s.wrapMode, blendMode = s.blendMode, clip = s.clip
			}).ToList();
		}
	}
}
