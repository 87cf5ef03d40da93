using System.Linq;
using UnityEngine;
using Xunit;

public class GunTests
{
	static int Count(string name) { return Engine.Objects.Count(go => go.name == name); }

	// Each pistol shot spends a round, shows its effects and leaves the decal of what it hit;
	// at 0 rounds the gun no longer fires.
	[Fact]
	public void PistolShotSpendsAmmoShowsEffectsAndStopsAtZero()
	{
		var level = new Level();
		level.Play("30");
		level.Play("1 Fire1");
		var end = Level.Find("PistolEnd");
		Assert.True(end.GetComponent<LineRenderer>().enabled);
		Assert.True(end.GetComponent<Light>().enabled);
		Assert.Equal("gunfire", end.GetComponent<AudioSource>().clip.name);
		Assert.Equal(1, Count("WorldDecal(Clone)"));
		level.Play("2");
		Assert.Equal("AMMO: 32", Level.Text("Ammo"));
		Assert.False(end.GetComponent<LineRenderer>().enabled);

		Globals.ammo_count = 1;
		level.Play("20 Fire1");
		level.Play("20");
		level.Play("20 Fire1");
		Assert.Equal("AMMO: 0", Level.Text("Ammo"));
		Assert.Equal(2, Count("WorldDecal(Clone)"));
	}
}

public class ShotTests
{
	static void ShootFrom(Level level, float x)
	{
		Level.MovePlayer(x - 0.3f, 17);
		level.Play("20");
		level.Play("1 Fire1");
	}

	// Shots hurt type-0 enemies; auto-aim turns the gun to one above the line of fire.
	[Fact]
	public void ShotsHurtEnemiesAndAutoAimFindsThem()
	{
		var level = new Level();
		level.Play("10");
		var enemy = Level.Enemy(0, 3.2f, 7);
		level.Play("1");
		Assert.Equal(4, Globals.gun_aim);
		level.Play("30");
		level.Play("1 Fire1");
		Assert.Equal(75, enemy.GetComponent<EnemyHealth>().currentHealth);
	}

	// The crate gives the machine gun with 99 rounds; it fires while Fire1 is held and, once
	// empty, the pistol comes back.
	[Fact]
	public void MachineGunFiresWhileHeldAndGivesBackThePistol()
	{
		var level = new Level();
		level.Play("10");
		Level.MovePlayer(0, 10);
		level.Play("30");
		Assert.True(Level.Find("Machinegun").activeSelf);
		Assert.False(Level.Find("Pistol").activeSelf);
		Assert.Equal("AMMO :99", Level.Text("MachinegunAmmo"));
		level.Play("60 Fire1");
		Assert.InRange(Globals.mgun_bullets, 88, 92);
		Assert.Equal(33 - (99 - Globals.mgun_bullets), Globals.ammo_count);
		Globals.mgun_bullets = 1;
		level.Play("30 Fire1");
		Assert.Equal(1, Globals.player_weapon);
		Assert.True(Level.Find("Pistol").activeSelf);
		Assert.Equal(" ", Level.Text("MachinegunAmmo"));
	}

	// The number keys pick a gun only where test_guns is set.
	[Fact]
	public void NumberKeysNeedTestGuns()
	{
		var level = new Level();
		level.Play("30 2");
		Assert.Equal(1, Globals.player_weapon);
		Level.Get<movement>("Player").test_guns = true;
		level.Play("1 2");
		Assert.Equal(2, Globals.player_weapon);
		Assert.Equal(99, Globals.mgun_bullets);
		level.Play("30 1");
		Assert.Equal(1, Globals.player_weapon);
	}

	// The rope (100) and the bottle (102) fall when shot; the bell (101) plays its shot for 2 s
	// at half height; the sign (103) only while the shots keep coming.
	[Fact]
	public void ShotTargetsReact()
	{
		var level = new Level();
		ShootFrom(level, -1.5f);
		Assert.False(Level.Get<Rigidbody>("Rope").isKinematic);
		Assert.True(Level.Get<Rigidbody>("Rope").useGravity);

		ShootFrom(level, -3f);
		Assert.True(Level.Get<Animator>("Bell").GetBool("SHOT"));
		Assert.Equal(1f, Level.Get<CapsuleCollider>("Bell").height);
		Assert.Equal("Ding!", Level.Text("Dialog"));

		ShootFrom(level, -4.5f);
		level.Play("110");
		Assert.True(Level.Find("Bottle").transform.position.y < 0);
		Assert.False(Level.Get<Animator>("Bell").GetBool("SHOT"));
		Assert.Equal(2f, Level.Get<CapsuleCollider>("Bell").height);

		ShootFrom(level, -6f);
		Assert.True(Level.Get<Animator>("Sign").GetBool("SHOT"));
		level.Play("10");
		Assert.False(Level.Get<Animator>("Sign").GetBool("SHOT"));
	}

	// A decal goes DestroyAftersecs (5 s) after it is made.
	[Fact]
	public void DecalsGoAfterTheirTime()
	{
		var level = new Level();
		level.Play("30");
		level.Play("1 Fire1");
		level.Play("295");
		Assert.Contains(Engine.Objects, go => go.name == "WorldDecal(Clone)");
		level.Play("10");
		Assert.DoesNotContain(Engine.Objects, go => go.name == "WorldDecal(Clone)");
	}
}
