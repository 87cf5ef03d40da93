using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
	static int Loads(Level level) { return Regex.Matches(level.output.ToString(), "scene 1").Count; }

	// Job 17: after a timeout the level loads again restartDelay (5 s) later, not before.
	[Fact]
	public void GameOverComesRestartDelayAfterTimeout()
	{
		var level = new Level();
		level.Play("1");
		Globals.countdown = 0.01f;
		level.Play("1");
		Assert.Equal("OUT OF TIME", Level.Text("GameOver"));
		level.Play("295");
		Assert.Equal(1, Loads(level));
		level.Play("10");
		Assert.Equal(2, Loads(level));
	}
}
