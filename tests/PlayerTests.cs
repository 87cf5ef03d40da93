using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
	// The level starts with the globals reset, the countdown running, blank texts, the cursor
	// hidden, the pistol in hand and the start line 0.4 s in.
	[Fact]
	public void LevelStartResetsAndShowsTheStart()
	{
		Globals.ammo_count = 0;
		Globals.player_is_dead = true;
		Cursor.visible = true;
		var level = new Level();
		level.Play("1");
		Assert.Equal(33, Globals.ammo_count);
		Assert.False(Globals.player_is_dead);
		Assert.False(Cursor.visible);
		Assert.Equal("1:59", Level.Text("Time"));
		Assert.Equal(" ", Level.Text("Dialog"));
		Assert.Equal(" ", Level.Text("MachinegunAmmo"));
		Assert.True(Level.Find("Pistol").activeSelf);
		Assert.False(Level.Find("Machinegun").activeSelf);
		level.Play("24");
		Assert.Equal("Find the bomb and arm it before the time runs out.", Level.Text("Dialog"));
	}

	// Vertical pushes forward, z and x strafe, Horizontal turns 3 degrees a fixed step; only
	// walking counts as moving; the camera pitches with the ramp and levels out on the flat floor.
	[Fact]
	public void WalkStrafeAndTurn()
	{
		var level = new Level();
		var player = Level.Player.transform;
		var camera = Level.Find("Camera").transform;
		level.Play("30 Vertical=1");
		Assert.True(player.position.z > 1);
		Assert.True(Level.Get<Animator>("Pistol").GetBool("isMoving"));
		level.Play("40 x");
		Assert.True(player.position.x > 3);
		Assert.False(Level.Get<Animator>("Pistol").GetBool("isMoving"));
		level.Play("120");
		Assert.InRange(camera.rotation.eulerAngles.x, 354f, 356f);
		level.Play("80 z");
		Assert.True(player.position.x < -0.5f);
		level.Play("12 Horizontal=-1");
		Assert.Equal(330f, player.rotation.eulerAngles.y, 1);
		level.Play("120");
		Assert.True(camera.rotation.eulerAngles.x < 0.5f || camera.rotation.eulerAngles.x > 359.5f);
	}

	// Fire3 sprints at 120 and 200 for at most 2.5 s, then 2.5 s of rest.
	[Fact]
	public void SprintLastsAtMostTwoAndAHalfSecondsThenRests()
	{
		var level = new Level();
		level.Play("10 Fire3");
		Assert.Equal(120, Globals.player_run_speed_V);
		Assert.Equal(200, Globals.player_run_speed_H);
		level.Play("150 Fire3");
		Assert.Equal(80, Globals.player_run_speed_V);
		level.Play("1");
		level.Play("10 Fire3");
		Assert.Equal(80, Globals.player_run_speed_V);
		level.Play("150");
		level.Play("10 Fire3");
		Assert.Equal(120, Globals.player_run_speed_V);
	}

	// Damage lowers the slider, flashes and plays the hurt sound; healing stops at
	// startingHealth; death stops moving and shooting.
	[Fact]
	public void DamageHealingAndDeath()
	{
		var level = new Level();
		level.Play("30");
		var health = Level.Get<PlayerHealth>("Player");
		health.TakeDamage(30);
		Assert.Equal(70, Level.Get<Slider>("Health").value);
		Assert.Equal("hurt", Level.Get<AudioSource>("Player").clip.name);
		level.Play("1");
		Assert.Equal(health.flashColour, Level.Get<Image>("Damage").color);
		level.Play("60");
		Assert.True(Level.Get<Image>("Damage").color.a < 0.1f);
		health.GainHealth(50);
		Assert.Equal(100, health.currentHealth);

		health.TakeDamage(100);
		Assert.True(Globals.player_is_dead);
		Assert.Equal("player death", Level.Get<AudioSource>("Player").clip.name);
		level.Play("30 Vertical=1 Fire1");
		Assert.Equal(0f, Level.Player.transform.position.z, 3);
		Assert.Equal(33, Globals.ammo_count);
	}
}
