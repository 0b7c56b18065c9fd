// Stand-in for UnityEngine's physics: colliders are boxes (axis-aligned around their rotated
// corners) on layers; Raycast / RaycastAll / OverlapSphere test them; a Rigidbody moves by its
// forces and gravity; OnCollisionEnter goes to both objects when two enabled colliders, one of
// them under a Rigidbody, start to overlap. There is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 min, max;
		public Vector3 center { get { return (min + max) / 2; } }
		public Vector3 size { get { return max - min; } }
		public bool Intersects(Bounds o) { return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z; }
		public Vector3 ClosestPoint(Vector3 p) { return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z)); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>
		/// The base bounds are a single point at the object's position, unlike Unity's
		/// Collider.bounds, which encloses the collider's shape; BoxCollider overrides this with
		/// its box.
		/// </summary>
		public virtual Bounds bounds { get { Vector3 p = transform.position; return new Bounds { min = p, max = p }; } }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.gameObject.rigidbody; if (r != null) return r; }
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 c = transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
					min = new Vector3(Math.Min(min.x, c.x), Math.Min(min.y, c.y), Math.Min(min.z, c.z));
					max = new Vector3(Math.Max(max.x, c.x), Math.Max(max.y, c.y), Math.Max(max.z, c.z));
				}
				return new Bounds { min = min, max = max };
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool useGravity = true, isKinematic;
		internal Vector3 force, torque;
		public void AddForce(Vector3 f) { force += f / mass; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddRelativeForce(Vector3 f) { AddForce(transform.TransformDirection(f)); }
		public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }
		public void AddTorque(Vector3 t) { torque += t / mass; }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public Transform transform { get { Rigidbody r = rigidbody; return r != null ? r.transform : collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static readonly HashSet<int> ignored = new HashSet<int>();

		/// <summary>The layer collision matrix of the project's physics settings: these two layers never collide.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (ignore) ignored.Add(Pair(layer1, layer2)); else ignored.Remove(Pair(layer1, layer2));
		}
		static int Pair(int layer1, int layer2) { return Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2); }
		static bool Ignored(Collider a, Collider b) { return ignored.Contains(Pair(a.gameObject.layer, b.gameObject.layer)); }

		static List<Collider> Colliders(int mask)
		{
			return PlayerLoop.Objects().Where(g => g.active && (mask & (1 << g.layer)) != 0)
				.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
		}

		/// <summary>
		/// A ray starting inside a box hits it at distance 0 with a zero normal, whereas Unity's
		/// raycasts skip colliders the ray starts in; the test also runs against the axis-aligned
		/// bounds, not the rotated box.
		/// </summary>
		static bool Slab(Ray ray, Bounds b, float max, out float dist, out Vector3 normal)
		{
			float tmin = 0, tmax = max;
			normal = Vector3.zero;
			dist = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-8f) { if (o < b.min[i] || o > b.max[i]) return false; continue; }
				float t1 = (b.min[i] - o) / d, t2 = (b.max[i] - o) / d, sign = -1;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; sign = 1; }
				if (t1 > tmin) { tmin = t1; normal = Vector3.zero; normal[i] = sign; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			dist = tmin;
			return true;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders(layerMask))
			{
				float d; Vector3 n;
				if (Slab(ray, c.bounds, distance, out d, out n))
					hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = n });
			}
			return hits.ToArray();
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) { return RaycastAll(new Ray(origin, direction), distance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask).OrderBy(h => h.distance).ToArray();
			hit = hits.FirstOrDefault();
			return hits.Length > 0;
		}
		public static Collider[] OverlapSphere(Vector3 center, float radius, int layerMask)
		{
			return Colliders(layerMask).Where(c => (c.bounds.ClosestPoint(center) - center).magnitude <= radius).ToArray();
		}

		/// <summary>Moves the rigidbodies by their forces and gravity, then reports colliders that began to overlap.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody r in PlayerLoop.Objects().Where(g => g.active).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
			{
				if (!r.isKinematic)
				{
					r.velocity += (r.force + (r.useGravity ? gravity : Vector3.zero)) * dt;
					r.angularVelocity += r.torque * dt;
					r.transform.position += r.velocity * dt;
					if (r.angularVelocity.sqrMagnitude > 0) r.transform.rotation = Quaternion.Euler(r.angularVelocity * dt * Mathf.Rad2Deg) * r.transform.rotation;
				}
				r.force = Vector3.zero; r.torque = Vector3.zero;
			}
			List<Collider> cs = Colliders(-1);
			List<Bounds> bs = cs.Select(c => c.bounds).ToList();
			List<Rigidbody> rbs = cs.Select(c => c.attachedRigidbody).ToList();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					// Kinematic bodies count like any rigidbody, so a kinematic body touching a
					// static collider, neither of them a trigger, gets OnCollisionEnter, which
					// Unity does not send for that pair.
					if ((rbs[i] == null && rbs[j] == null) || (rbs[i] != null && rbs[i] == rbs[j]) || !bs[i].Intersects(bs[j]) || Ignored(cs[i], cs[j])) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(cs[i], cs[j]);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					Vector3 p = bs[i].ClosestPoint(bs[j].center);
					Enter(cs[i], rbs[i], cs[j], rbs[j], p, (bs[i].center - bs[j].center).normalized);
					Enter(cs[j], rbs[j], cs[i], rbs[i], p, (bs[j].center - bs[i].center).normalized);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Enter(Collider self, Rigidbody selfBody, Collider other, Rigidbody otherBody, Vector3 point, Vector3 normal)
		{
			if (self.destroyed || !self.gameObject.active) return;
			Collision c = new Collision
			{
				collider = other, rigidbody = otherBody,
				contacts = new[] { new ContactPoint { point = point, normal = normal } }
			};
			// Only the enter messages exist here; Unity also sends OnCollisionStay,
			// OnCollisionExit, OnTriggerStay and OnTriggerExit.
			string message = self.isTrigger || other.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter";
			object arg = message == "OnTriggerEnter" ? (object)other : c;
			PlayerLoop.Send(self.gameObject, message, new[] { arg });
			if (selfBody != null && selfBody.gameObject != self.gameObject) PlayerLoop.Send(selfBody.gameObject, message, new[] { arg });
		}

		internal static void Forget(Collider c) { touching.RemoveWhere(p => p.Item1 == c || p.Item2 == c); }
		internal static void Clear() { touching.Clear(); }
	}
}
