using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TriggerTests
{
	// The ammo pickup adds 11 and goes, the health pack heals 33, both spin.
	[Fact]
	public void PickupsGiveAmmoAndHealthAndSpin()
	{
		var level = new Level();
		// At 60 frames a second, more than the 50 physics steps: no turn may be lost between steps.
		level.Play("30");
		Assert.InRange(Level.Find("AmmoPickup").transform.rotation.eulerAngles.y, 44.9f, 45.1f);
		Assert.InRange(Level.Find("HealthPack").transform.rotation.eulerAngles.y, 44.9f, 45.1f);
		Assert.InRange(Level.Find("Fan").transform.rotation.eulerAngles.y, 22.4f, 22.6f);
		var pickup = Level.Find("AmmoPickup");
		Level.MovePlayer(0, 4);
		level.Play("2");
		Assert.Equal(44, Globals.ammo_count);
		level.Play("10");
		Assert.True(pickup == null);

		var health = Level.Get<PlayerHealth>("Player");
		health.TakeDamage(50);
		Level.MovePlayer(0, 65);
		level.Play("2");
		Assert.Equal(83, health.currentHealth);
		Assert.Equal("health pickup", Level.Get<AudioSource>("Player").clip.name);
	}

	// The crate adds time, shows its line, plays its second sound over the first, toggles its
	// group, gives the machine gun and goes.
	[Fact]
	public void CrateGivesTimeTextSoundGroupAndGunThenGoes()
	{
		var level = new Level();
		level.Play("10");
		float countdown = Globals.countdown;
		Level.MovePlayer(0, 10);
		level.Play("2");
		Assert.InRange(Globals.countdown - countdown, 29.9f, 30f);
		Assert.Equal("Machine gun! Thirty more seconds.", Level.Text("Dialog"));
		Assert.Equal("gun pickup", Level.Get<AudioSource>("Player").clip.name);
		Assert.False(Level.Find("Gate").activeSelf);
		Assert.True(Level.Find("Spawner").activeSelf);
		Assert.False(Level.Find("MachinegunCrate").activeSelf);
		level.Play("30");
		Assert.Equal(2, Globals.player_weapon);
		Assert.DoesNotContain(Engine.Objects, go => go.name == "MachinegunCrate");
	}

	// A blank trigger stays, shows its second line 3 s after the first, and fires only once.
	[Fact]
	public void BlankTriggerStaysAndShowsItsSecondLine()
	{
		var level = new Level();
		level.Play("30");
		Level.MovePlayer(0, 16);
		level.Play("2");
		Assert.Equal("Shoot the targets on the left.", Level.Text("Dialog"));
		level.Play("195");
		Assert.Equal("Then find the bomb past the wall.", Level.Text("Dialog"));
		Assert.True(Level.Find("Hint").activeSelf);
		Level.MovePlayer(0, 0);
		level.Play("2");
		Level.MovePlayer(0, 16);
		level.Play("2");
		Assert.Equal("Then find the bomb past the wall.", Level.Text("Dialog"));
	}

	static int Progress() { return int.Parse(Regex.Match(Level.Text("Dialog"), @"\((\d+)%\)").Groups[1].Value); }

	// Progress rises while the player stands in the zone and pauses outside it; at 100% the
	// zone fires its groups, shows the finish line, marks the objective, swaps the music and resets
	// the countdown.
	[Fact]
	public void BombZoneArmsWhileThePlayerStandsInIt()
	{
		Globals.global_objective[0] = 0;
		var level = new Level();
		level.Play("30");
		Level.MovePlayer(0, 75);
		level.Play("300");
		Assert.True(Level.Find("BombLight").activeSelf);
		int progress = Progress();
		Assert.InRange(progress, 25, 27);
		Level.MovePlayer(0, 50);
		level.Play("300");
		Level.MovePlayer(0, 75);
		level.Play("2");
		Assert.InRange(Progress(), progress, progress + 1);

		level.Play("900");
		Assert.False(Level.Find("BombZone").activeSelf);
		Assert.False(Level.Find("ExitBarrier").activeSelf);
		Assert.Equal("Bomb armed! Get to the exit.", Level.Text("Dialog"));
		Assert.Equal(1, Globals.global_objective[0]);
		Assert.Equal("escape", Level.Get<AudioSource>("Music").clip.name);
		Assert.InRange(Globals.countdown, 55f, 60f);
	}

	// Group members take their start state 0.1 s in; ActivateTrigger toggles a group and back;
	// group -1 never matches.
	[Fact]
	public void GroupsStartAtATenthOfASecondAndToggle()
	{
		var level = new Level();
		level.Play("5");
		Assert.True(Level.Find("Spawner").activeSelf);
		level.Play("2");
		Assert.False(Level.Find("Spawner").activeSelf);
		Assert.True(Level.Find("Gate").activeSelf);

		var manager = Level.Get<GlobalManager>("Globals");
		manager.ActivateTrigger(1);
		Assert.False(Level.Find("Gate").activeSelf);
		Assert.True(Level.Find("Spawner").activeSelf);
		manager.ActivateTrigger(1);
		Assert.True(Level.Find("Gate").activeSelf);
		Assert.False(Level.Find("Spawner").activeSelf);

		Level.Get<LOCAL>("ExitBarrier").group_id = -1;
		manager.ActivateTrigger(-1);
		Assert.True(Level.Find("ExitBarrier").activeSelf);
	}
}
