// Stand-in for the Unity engine: the host's side of it. Not Unity API: the host builds a scene through
// sceneBuilder, then runs frames with Step, and reads the scene's objects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FixedStep = 0.02f;

		// Builds the scene of a build index; LoadScene calls it.
		public static Action<int> sceneBuilder;
		public static int scene = -1;
		// How many scenes have been loaded, so that loading the same index again shows.
		public static int loads;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
		static readonly List<(GameObject go, string method, float time)> calls = new List<(GameObject, string, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int building;
		static int pendingScene = -1;
		static float frameTime, fixedTime, fixedLeft;

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			go.inScene = true;
		}

		// Keeps the object and its children out of the scene: never found, updated or hit.
		public static void MakePrefab(GameObject go)
		{
			objects.Remove(go);
			go.inScene = false;
			foreach (var child in go.transform.children) MakePrefab(child.gameObject);
		}

		public static void LoadScene(int index)
		{
			foreach (var go in objects.ToArray()) MarkDestroyed(go);
			objects.Clear();
			destroys.Clear();
			calls.Clear();
			Physics.touching.Clear();
			pendingScene = -1;
			scene = index;
			loads++;
			building++;
			sceneBuilder?.Invoke(index);
			building--;
			foreach (var go in objects.ToArray()) Wake(go);
		}

		internal static void RequestScene(int index) { pendingScene = index; }

		// Runs one frame of the given length, in Unity's order.
		public static void Step(float deltaTime)
		{
			RunAll("Start");
			fixedLeft += deltaTime;
			while (fixedLeft >= FixedStep - 1e-5f)
			{
				fixedLeft -= FixedStep;
				fixedTime += FixedStep;
				Time.deltaTime = FixedStep;
				Time.time = fixedTime;
				RunAll("FixedUpdate");
				Physics.Step(FixedStep);
				RunAll("Start");
			}
			frameTime += deltaTime;
			Time.deltaTime = deltaTime;
			Time.time = frameTime;
			RunAll("Update");
			foreach (var go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (var agent in go.components.ToArray())
						if (agent is AI.NavMeshAgent a && a.enabled) a.Walk(deltaTime);
			foreach (var call in calls.FindAll(c => c.time <= frameTime + 1e-4f))
			{
				calls.Remove(call);
				if (call.go != null) call.go.SendMessage(call.method);
			}
			foreach (var d in destroys.FindAll(d => d.time <= frameTime + 1e-4f))
			{
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
			if (pendingScene >= 0) LoadScene(pendingScene);
		}

		// Calls the method on each awake, enabled behaviour of an active object: Start once, the others
		// only after it.
		static void RunAll(string method)
		{
			foreach (var go in objects.ToArray())
				foreach (var c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour b) || b.destroyed || !b.enabled || !b.awoken || !go.activeInHierarchy) continue;
					if (method == "Start")
					{
						if (b.started) continue;
						b.started = true;
					}
					else if (!b.started) continue;
					Call(b, method, null);
				}
		}

		internal static void Wake(GameObject go)
		{
			if (building > 0 || !go.inScene || go.destroyed || !go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
				{
					b.awoken = true;
					Call(b, "Awake", null);
				}
			foreach (var child in go.transform.children.ToArray()) Wake(child.gameObject);
		}

		// Calls a message method if the behaviour has one; an exception is reported and play goes on.
		internal static void Call(MonoBehaviour b, string name, object arg)
		{
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}

		internal static void CallLater(GameObject go, string method, float delay)
		{
			calls.Add((go, method, Time.time + delay));
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			destroys.Add((obj, Time.time + delay));
		}

		static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				go.transform.parent = null;
				objects.Remove(go);
				MarkDestroyed(go);
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			foreach (var child in go.transform.children)
			{
				objects.Remove(child.gameObject);
				MarkDestroyed(child.gameObject);
			}
		}

		// Copies the object with its children and components; references inside it point at the copy.
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			building++;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			building--;
			Wake(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (var c in original.components)
				if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
			foreach (var child in original.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// Public fields of the game's scripts; every field of the engine's own components but the
		// read-only ones, which hold what each component records for itself.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (t != typeof(MonoBehaviour) && (f.IsPublic || t.Assembly == typeof(Engine).Assembly) && !f.IsInitOnly)
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out var copy)) return copy;
			if (value is Array array)
			{
				var copied = (Array)array.Clone();
				for (int i = 0; i < copied.Length; i++) copied.SetValue(Remap(array.GetValue(i), map), i);
				return copied;
			}
			return value;
		}
	}
}
