using System.Linq;
using UnityEngine;
using Xunit;

public class GunTests
{
	static int Count(string name) { return Engine.Objects.Count(go => go.name == name); }

	// Job 4: each pistol shot spends a round, shows its effects and leaves the decal of what it hit;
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
