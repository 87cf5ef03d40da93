// Stand-in for the Unity engine: colliders as world-space boxes around their shapes, raycasts (which
// meet a box collider in its own rotation), trigger overlaps and rigid bodies (forces, drag and
// gravity; MoveRotation at the next fixed step; no collision response between solids).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// Half the size of the shape along its own axes.
		internal virtual Vector3 Extents { get { return Vector3.zero; } }

		// The world-space box around the rotated shape.
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Quaternion r = transform.rotation;
			Vector3 centre = transform.position, e = Extents;
			Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
			var half = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
				Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			min = centre - half;
			max = centre + half;
		}

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					var body = t.gameObject.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		internal override Vector3 Extents { get { return size * 0.5f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 Extents { get { return new Vector3(radius, radius, radius); } }
	}

	// Upright along Y.
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		internal override Vector3 Extents { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;
		Vector3 force;
		Quaternion? rotationTo;

		// A force in the body's own axes, applied over the next fixed step.
		public void AddRelativeForce(Vector3 relativeForce)
		{
			force += transform.rotation * relativeForce;
		}

		// Taken at the next fixed step; a later call before then replaces it.
		public void MoveRotation(Quaternion rot)
		{
			rotationTo = rot;
		}

		internal void Move(float dt)
		{
			if (rotationTo.HasValue) transform.rotation = rotationTo.Value;
			rotationTo = null;
			if (!isKinematic)
			{
				velocity += force / mass * dt;
				if (useGravity) velocity += Physics.gravity * dt;
				velocity *= Math.Max(0f, 1f - drag * dt);
				transform.position += velocity * dt;
			}
			force = Vector3.zero;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		Vector3 dir;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }

		public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Shootable" };

		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (var n in layerNames)
				if (NameToLayer(n) >= 0) mask |= 1 << NameToLayer(n);
			return mask;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<T> Live<T>() where T : Component
		{
			var found = new List<T>();
			foreach (var go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (var c in go.components)
						if (c is T t && !(c is Collider col && !col.enabled)) found.Add(t);
			return found;
		}

		// The nearest collider in the mask that the ray enters within maxDistance; triggers count, and
		// a collider the ray starts inside doesn't.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			float nearest = maxDistance;
			foreach (var c in Live<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				// A box is met in its own rotation, with the ray taken into its frame; other shapes as the
				// world-space box around them.
				Quaternion turn = Quaternion.identity;
				Ray local = ray;
				Vector3 min = -c.Extents, max = c.Extents;
				if (c is BoxCollider)
				{
					turn = c.transform.rotation;
					local = new Ray(Quaternion.Inverse(turn) * (ray.origin - c.transform.position), Quaternion.Inverse(turn) * ray.direction);
				}
				else c.Bounds(out min, out max);
				if (Enter(local, min, max, out float t, out Vector3 normal) && t <= nearest)
				{
					nearest = t;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, normal = turn * normal, collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			return Raycast(new Ray(start, end - start), out hitInfo, (end - start).magnitude, layerMask);
		}

		// Slab test: where the ray enters the box, and the normal of the face it enters by.
		static bool Enter(Ray ray, Vector3 min, Vector3 max, out float enter, out Vector3 normal)
		{
			enter = float.NegativeInfinity;
			normal = Vector3.zero;
			float exit = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = Get(ray.origin, axis), d = Get(ray.direction, axis), lo = Get(min, axis), hi = Get(max, axis);
				if (Math.Abs(d) < 1e-8f)
				{
					if (o < lo || o > hi) return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (Math.Min(t1, t2) > enter)
				{
					enter = Math.Min(t1, t2);
					normal = Vector3.zero;
					Set(ref normal, axis, d > 0 ? -1 : 1);
				}
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			return enter > 0 && enter <= exit;
		}

		static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
		static void Set(ref Vector3 v, int axis, float value) { if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value; }

		// One fixed step: bodies move, then overlaps that begin or end with a trigger are reported.
		internal static void Step(float dt)
		{
			foreach (var body in Live<Rigidbody>()) body.Move(dt);
			var colliders = Live<Collider>();
			var live = new HashSet<Collider>(colliders);
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null) && ra != rb && a.gameObject != b.gameObject && Overlap(a, b))
						now.Add(a.id < b.id ? (a, b) : (b, a));
				}
			foreach (var pair in now)
				if (touching.Add(pair)) Report("OnTriggerEnter", pair);
			foreach (var pair in new List<(Collider, Collider)>(touching))
				if (!now.Contains(pair))
				{
					touching.Remove(pair);
					if (live.Contains(pair.Item1) && live.Contains(pair.Item2)) Report("OnTriggerExit", pair);
				}
		}

		static bool Overlap(Collider a, Collider b)
		{
			a.Bounds(out Vector3 amin, out Vector3 amax);
			b.Bounds(out Vector3 bmin, out Vector3 bmax);
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		static void Report(string message, (Collider a, Collider b) pair)
		{
			pair.a.gameObject.SendMessage(message, pair.b);
			pair.b.gameObject.SendMessage(message, pair.a);
		}
	}
}
