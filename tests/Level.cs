// Test helpers: a scene of the example, loaded and played through its host, and its objects by name.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Level
{
	public readonly StringWriter output = new StringWriter();
	readonly Host host;

	public Level(int scene = 1)
	{
		Input.Set(new System.Collections.Generic.Dictionary<string, float>());
		host = new Host(output);
		host.Load(scene);
	}

	// An input line, as in example/play.txt.
	public void Play(string line) { host.Play(line); }

	public static GameObject Find(string name) { return Engine.Objects.First(go => go.name == name); }
	public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<Text>(name).text; }
	public static GameObject Player { get { return Find("Player"); } }

	public static void MovePlayer(float x, float z) { Player.transform.position = new Vector3(x, 1, z); }

	public static GameObject Enemy(float x, float y, float z)
	{
		return Object.Instantiate(Get<EnemyManager>("Spawner").enemy, new Vector3(x, y, z), Quaternion.identity);
	}
}
