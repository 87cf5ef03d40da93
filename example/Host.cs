// The host's part, for the example and the tests: holds an input line's buttons, keys and axes for its
// frames of 1/60 s, runs them, and reports what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	public const float Frame = 1f / 60f;

	readonly TextWriter output;
	readonly Dictionary<Component, string> seen = new Dictionary<Component, string>();
	List<GameObject> visible = new List<GameObject>();
	int loads;

	public Host(TextWriter output)
	{
		this.output = output;
		Engine.sceneBuilder = Scenes.Build;
	}

	public void Load(int index)
	{
		Engine.LoadScene(index);
		Report();
	}

	// One input line, "FRAMES [NAME | NAME=VALUE]...", where "#" starts a comment. Scene 0, the title,
	// ends the run: no frame runs after it is loaded.
	public void Play(string line)
	{
		string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		var held = new Dictionary<string, float>();
		for (int i = 1; i < words.Length; i++)
		{
			string[] pair = words[i].Split('=');
			held[pair[0]] = pair.Length > 1 ? float.Parse(pair[1], CultureInfo.InvariantCulture) : 1f;
		}
		for (int frame = int.Parse(words[0]); frame > 0 && Engine.scene != 0; frame--)
		{
			Input.Set(held);
			Engine.Step(Frame);
			Report();
		}
	}

	void Say(string what)
	{
		output.WriteLine(string.Format(CultureInfo.InvariantCulture, "t={0:F2} {1}", Time.time, what));
	}

	// Each change since the last report: a scene loaded, objects shown or gone, texts and sliders.
	void Report()
	{
		var now = new List<GameObject>();
		foreach (var go in Engine.Objects)
			if (go.activeInHierarchy) now.Add(go);
		if (Engine.loads != loads)
		{
			loads = Engine.loads;
			seen.Clear();
			Say("scene " + Engine.scene);
		}
		else
		{
			// A child that shows or goes with its parent is not told apart.
			foreach (var go in now)
				if (!visible.Contains(go) && (go.transform.parent == null || visible.Contains(go.transform.parent.gameObject))) Say("+" + go.name);
			foreach (var go in visible)
				if (!now.Contains(go) && (go.transform.parent == null || now.Contains(go.transform.parent.gameObject))) Say("-" + go.name);
		}
		visible = now;
		foreach (var go in Engine.Objects)
			foreach (var c in new[] { (Component)go.GetComponent<Text>(), go.GetComponent<Slider>() })
			{
				if (c == null) continue;
				string value = c is Text text ? text.text : ((Slider)c).value.ToString("0.##", CultureInfo.InvariantCulture);
				if (value != (seen.TryGetValue(c, out var before) ? before : "")) Say(go.name + ": " + value);
				seen[c] = value;
			}
	}

	// The closing line: where the player stands, its health and the camera's rotation.
	public void End()
	{
		var player = GameObject.FindGameObjectWithTag("Player");
		if (player == null) Say("end, scene " + Engine.scene);
		else Say("end, player at " + player.transform.position + ", health " + player.GetComponent<PlayerHealth>().currentHealth
			+ ", camera " + GameObject.FindGameObjectWithTag("camera").transform.rotation.eulerAngles);
	}
}
