// Stand-in for the Unity engine: animator, audio, effects, renderers and the navigation agent. Nothing
// is drawn or heard; each records what it was told, for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		List<(string trigger, string method, float delay)> events = new List<(string, string, float)>();

		// The state last played, and the triggers set, in order.
		public string state;
		public readonly List<string> triggers = new List<string>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out var v) && v is int i ? i : 0; }
		public void Play(string stateName) { state = stateName; }

		public void SetTrigger(string name)
		{
			triggers.Add(name);
			foreach (var e in events)
				if (e.trigger == name) Engine.CallLater(gameObject, e.method, e.delay);
		}

		// As a clip's animation event: when the trigger is set, call the method on this object's
		// behaviours that many seconds later.
		public void AddEvent(string trigger, string method, float delay)
		{
			events.Add((trigger, method, delay));
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Light : Behaviour
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}
}

namespace UnityEngine.AI
{
	// Walks straight toward its destination on the ground plane and faces its way.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 destination;
		bool hasDestination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasDestination = true;
			return true;
		}

		internal void Walk(float dt)
		{
			if (!hasDestination) return;
			Vector3 way = destination - transform.position;
			way.y = 0;
			float distance = way.magnitude;
			if (distance < 1e-3f) return;
			transform.position += way.normalized * Math.Min(speed * dt, distance);
			transform.rotation = Quaternion.LookRotation(way);
		}
	}
}
