using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EnemyTests
{
	static int Enemies() { return Engine.Objects.Count(go => go.name == "Enemy(Clone)"); }

	// Started by the crate, the spawner sends an enemy every 2 s until spawncount (2), then
	// shows its group, its text and plays its sound.
	[Fact]
	public void SpawnerSendsSpawncountEnemiesThenFiresItsGroup()
	{
		var level = new Level();
		level.Play("10");
		Level.MovePlayer(0, 10);
		level.Play("100");
		Assert.Equal(0, Enemies());
		level.Play("20");
		Assert.Equal(1, Enemies());
		Assert.False(Level.Find("Siren").activeSelf);
		level.Play("130");
		Assert.Equal(2, Enemies());
		Assert.True(Level.Find("Siren").activeSelf);
		Assert.Equal("Two guards are coming!", Level.Text("Dialog"));
		Assert.True(Level.Get<AudioSource>("Spawner").isPlaying);
		level.Play("240");
		Assert.Equal(2, Enemies());
	}

	// spawncount -1 spawns for ever and never finishes.
	[Fact]
	public void SpawncountMinusOneNeverFinishes()
	{
		var level = new Level();
		Level.Get<EnemyManager>("Spawner").spawncount = -1;
		level.Play("10");
		Level.MovePlayer(0, 10);
		level.Play("500");
		Assert.Equal(4, Enemies());
		Assert.False(Level.Find("Siren").activeSelf);
	}

	// A wall on Shootable hides the player; on a clear line the enemy wakes and chases, until
	// the player dies.
	[Fact]
	public void EnemyWakesOnAClearLineAndChases()
	{
		var level = new Level();
		level.Play("30");
		var enemy = Level.Enemy(0, 1, 60);
		level.Play("30");
		Assert.False(enemy.GetComponent<Animator>().GetBool("Woken"));
		Assert.Equal(60f, enemy.transform.position.z);
		Level.MovePlayer(0, 45);
		level.Play("30");
		Assert.True(enemy.GetComponent<Animator>().GetBool("Woken"));
		Assert.Equal("Guard: Stop right there!", Level.Text("Dialog"));
		Assert.True(enemy.transform.position.z < 59);
		Level.Get<PlayerHealth>("Player").TakeDamage(100);
		level.Play("1");
		Assert.False(enemy.GetComponent<NavMeshAgent>().enabled);
	}

	// In range the enemy hits for 10 every 0.5 s; when the player dies it plays PlayerDead.
	[Fact]
	public void EnemyAttacksEveryHalfSecond()
	{
		var level = new Level();
		level.Play("10");
		var enemy = Level.Enemy(0, 1, 1);
		var health = Level.Get<PlayerHealth>("Player");
		level.Play("40");
		Assert.Equal(90, health.currentHealth);
		level.Play("30");
		Assert.Equal(80, health.currentHealth);
		health.currentHealth = 10;
		level.Play("30");
		Assert.True(Globals.player_is_dead);
		Assert.True(enemy.GetComponent<Animator>().GetBool("PlayerDead"));
	}

	// On death the enemy stops colliding, moving and walking, plays Dead and its sound, fires
	// its group and text; later damage is ignored; 1 s later it sinks and scores, 2 s after that it
	// is gone.
	[Fact]
	public void EnemyDeathThenSinkingAndScore()
	{
		var level = new Level();
		level.Play("10");
		var enemy = Level.Enemy(0.3f, 1, 8);
		var health = enemy.GetComponent<EnemyHealth>();
		health.currentHealth = 25;
		level.Play("10");
		level.Play("1 Fire1");
		Assert.False(enemy.GetComponent<CapsuleCollider>().enabled);
		Assert.False(enemy.GetComponent<SphereCollider>().enabled);
		Assert.True(enemy.GetComponent<Rigidbody>().isKinematic);
		Assert.False(enemy.GetComponent<NavMeshAgent>().enabled);
		Assert.Contains("Dead", enemy.GetComponent<Animator>().triggers);
		Assert.Equal("guard death", enemy.GetComponent<AudioSource>().clip.name);
		Assert.True(Level.Find("Alarm").activeSelf);
		Assert.Equal("Guard down.", Level.Text("Dialog"));
		health.TakeDamage(50, Vector3.zero);
		Assert.Equal(0, health.currentHealth);

		level.Play("70");
		Assert.Equal("Score: 10", Level.Text("Score"));
		Assert.True(enemy.transform.position.y < 1);
		level.Play("120");
		Assert.True(enemy == null);
	}
}
