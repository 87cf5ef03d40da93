// Stand-in for the Unity engine: time, input set by the host, the cursor, the debug log, scene loading
// and JSON over public fields.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public enum KeyCode { X, Z }

	public static class Input
	{
		static Dictionary<string, float> held = new Dictionary<string, float>(), before = new Dictionary<string, float>();

		// The host sets what is held for the coming frame: buttons, keys and axes by name.
		public static void Set(Dictionary<string, float> now)
		{
			before = held;
			held = new Dictionary<string, float>(now);
		}

		static bool Held(Dictionary<string, float> state, string name) { return state.TryGetValue(name, out var v) && v != 0; }

		public static bool GetButton(string buttonName) { return Held(held, buttonName); }
		public static bool GetButtonDown(string buttonName) { return Held(held, buttonName) && !Held(before, buttonName); }
		public static bool GetButtonUp(string buttonName) { return !Held(held, buttonName) && Held(before, buttonName); }
		public static bool GetKey(string name) { return Held(held, name); }
		public static bool GetKey(KeyCode key) { return Held(held, key.ToString().ToLowerInvariant()); }
		/// <summary>
		/// The held value comes back as the host set it, without the smoothing Unity applies to
		/// axes.
		/// </summary>
		public static float GetAxis(string axisName) { return held.TryGetValue(axisName, out var v) ? v : 0; }
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Debug
	{
		public static void Log(object message) { System.Diagnostics.Debug.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { System.Diagnostics.Debug.WriteLine("ray " + start + " " + dir); }
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>
		/// Public properties are written as well as public fields, unlike Unity's JsonUtility,
		/// which writes only serializable fields.
		/// </summary>
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

		public static T FromJson<T>(string json)
		{
			try
			{
				return JsonSerializer.Deserialize<T>(json, options);
			}
			catch (JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message, e);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Takes effect at the end of the frame.
		public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Slider : Behaviour
	{
		public float minValue, maxValue = 1f;
		float current;
		public float value { get { return current; } set { current = Math.Clamp(value, minValue, maxValue); } }
	}
}
