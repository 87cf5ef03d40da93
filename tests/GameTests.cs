using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	static int Loads(Level level) { return Regex.Matches(level.output.ToString(), "scene 1").Count; }

	static void LoadsAgainAfterRestartDelay(Level level)
	{
		level.Play("295");
		Assert.Equal(1, Loads(level));
		level.Play("10");
		Assert.Equal(2, Loads(level));
	}

	// The countdown shows m:ss; the start line clears after its 3 s; at 0 time is out.
	[Fact]
	public void CountdownShowsMinutesAndSecondsThenRunsOut()
	{
		var level = new Level();
		level.Play("30");
		Globals.countdown = 125.7f + Host.Frame;
		level.Play("1");
		Assert.Equal("2:05", Level.Text("Time"));
		Assert.Equal("Find the bomb and arm it before the time runs out.", Level.Text("Dialog"));
		level.Play("180");
		Assert.Equal(" ", Level.Text("Dialog"));
		Globals.countdown = 0.01f;
		level.Play("1");
		Assert.True(Globals.Timed_out);
		Assert.True(Globals.player_is_dead);
		Assert.Equal(" ", Level.Text("Time"));
	}

	// After a timeout the level loads again restartDelay (5 s) later, not before.
	[Fact]
	public void GameOverComesRestartDelayAfterTimeout()
	{
		var level = new Level();
		level.Play("1");
		Globals.countdown = 0.01f;
		level.Play("1");
		Assert.Equal("OUT OF TIME", Level.Text("GameOver"));
		LoadsAgainAfterRestartDelay(level);
	}

	// After death too.
	[Fact]
	public void GameOverComesRestartDelayAfterDeath()
	{
		var level = new Level();
		level.Play("1");
		Level.Get<PlayerHealth>("Player").TakeDamage(100);
		LoadsAgainAfterRestartDelay(level);
	}

	// Cancel loads QuitIndex (0, the title), Submit SkipIndex (2), the exit quitIndex (2).
	[Fact]
	public void CancelSubmitAndTheExitLoadTheirScenes()
	{
		new Level().Play("1 Cancel");
		Assert.Equal(0, Engine.scene);
		new Level().Play("1 Submit");
		Assert.Equal(2, Engine.scene);
		// A level with a time display but no dialog text still quits after death.
		var level = new Level();
		Level.Get<GlobalManager>("Globals").DialogtextObject = null;
		level.Play("1");
		Level.Get<PlayerHealth>("Player").TakeDamage(100);
		level.Play("1 Cancel");
		Assert.Equal(0, Engine.scene);
		level = new Level();
		level.Play("10");
		Level.MovePlayer(0, 90);
		level.Play("2");
		Assert.Equal(2, Engine.scene);
	}

	// The HUD shows the ammo and the score; the ammo bar follows the ammo up to its maximum.
	[Fact]
	public void HudShowsAmmoScoreAndTheAmmoBar()
	{
		var level = new Level();
		level.Play("1");
		Assert.Equal("AMMO: 33", Level.Text("Ammo"));
		Assert.Equal("Score: 0", Level.Text("Score"));
		Assert.Equal(33, Level.Get<Slider>("AmmoBar").value);
		Globals.ammo_count = 150;
		ScoreManager.score = 30;
		level.Play("1");
		Assert.Equal("AMMO: 150", Level.Text("Ammo"));
		Assert.Equal("Score: 30", Level.Text("Score"));
		Assert.Equal(100, Level.Get<Slider>("AmmoBar").value);
	}

	// The cutscene shows its lines with their cameras, agent 7 animates on the fourth line,
	// then the title loads.
	[Fact]
	public void CutscenePlaysItsLinesThenLoadsTheTitle()
	{
		var level = new Level(2);
		level.Play("65");
		Assert.Equal("7: Doing a spot of redecorating Sir?", Level.Text("Subtitle"));
		Assert.True(Level.Find("CAM2").activeSelf);
		Assert.False(Level.Find("CAM1").activeSelf);
		level.Play("700");
		Assert.Equal("7: I wouldn't know Sir.. Moths perhaps.", Level.Text("Subtitle"));
		Assert.Equal(1, Level.Get<Animator>("Agent7").GetInteger("ANIM"));
		level.Play("240");
		Assert.Equal(0, Level.Get<Animator>("Agent7").GetInteger("ANIM"));
		Assert.True(Level.Find("CAM1").activeSelf);
		level.Play("300");
		Assert.Equal(0, Engine.scene);
	}
}
