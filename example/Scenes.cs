// The scenes, built in code as the editor's scene files would hold them: build index 1 is the level,
// 2 the cutscene. Index 0, the title, is not part of this project: nothing is built for it.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Engine.LoadScene calls this through sceneBuilder, which the Host constructor sets. While it
	/// runs, Engine holds back Awake, then wakes the built objects once it returns. Any index other
	/// than 1 or 2, the title 0 included, leaves the scene empty.
	/// </summary>
	public static void Build(int index)
	{
		if (index == 1) Level();
		if (index == 2) Cutscene();
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are taken relative to the parent, or
	/// as world coordinates when there is none.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, Transform parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Returns the added component T rather than the object; its box collider sits at the object's
	/// centre with the given size and trigger flag.
	/// </summary>
	static T Box<T>(string name, float x, float y, float z, Vector3 size, bool trigger) where T : Component, new()
	{
		var go = Make(name, x, y, z);
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// A kinematic body without gravity stays where it is placed. eAgent6_Rope.Triggerme clears
	/// both flags, which is what lets the rope's object fall.
	/// </summary>
	static Rigidbody Still(GameObject go)
	{
		var body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.isKinematic = true;
		return body;
	}

	// A member of a trigger group, shown or hidden 0.1 s in and toggled by ActivateTrigger.
	static LOCAL Group(GameObject go, int group, bool active)
	{
		// Overwrites whatever tag Make gave the object.
		go.tag = "HasTrigger";
		var local = go.AddComponent<LOCAL>();
		local.group_id = group;
		local.IsActive = active;
		return local;
	}

	// Something on the Shootable layer that shots and sight rays hit; group -1 keeps its state.
	static LOCAL Shootable(GameObject go, int type, string decaltype)
	{
		go.layer = LayerMask.NameToLayer("Shootable");
		var local = go.AddComponent<LOCAL>();
		local.group_id = -1;
		local.type = type;
		local.decaltype = decaltype;
		return local;
	}

	/// <summary>
	/// Host.Report prints each change of a Text as its object's name and new value, so these names
	/// are what the output shows.
	/// </summary>
	static Text Label(string name, Transform hud) { return Make(name, 0, 0, 0, hud).AddComponent<Text>(); }

	static Slider Bar(string name, Transform hud, float value)
	{
		var bar = Make(name, 0, 0, 0, hud).AddComponent<Slider>();
		// The range is set before the value, since a slider keeps its value within its range; so
		// Health starts full at 100 of 100 and AmmoBar at 0.
		bar.maxValue = 100;
		bar.value = value;
		return bar;
	}

	static AudioClip Clip(string name) { return new AudioClip(name); }

	static GameObject Decal(string name)
	{
		var decal = Make(name, 0, 0, 0);
		decal.AddComponent<DestroyAfterTime>().DestroyAftersecs = 5;
		// MakePrefab takes the template out of the scene. Engine.Clone copies its public fields,
		// so every copy carries the 5-second DestroyAftersecs.
		Engine.MakePrefab(decal);
		return decal;
	}

	static void Gun(string name, string tag, GameObject camera, int damage, GameObject world, GameObject metal)
	{
		// The gun sits right of, below and ahead of the camera and turns with it. Its muzzle child
		// is 0.4 further forward and holds the shooting script, with the line renderer and light
		// starting disabled.
		var gun = Make(name, 0.3f, -0.3f, 0.5f, camera.transform, tag);
		gun.AddComponent<Animator>();
		var end = Make(name + "End", 0, 0, 0.4f, gun.transform);
		end.AddComponent<ParticleSystem>();
		end.AddComponent<LineRenderer>().enabled = false;
		end.AddComponent<AudioSource>();
		end.AddComponent<Light>().enabled = false;
		var shooting = end.AddComponent<PlayerShooting>();
		shooting.damagePerShot = damage;
		shooting.range = 100;
		// gParent points from the muzzle back to the gun object, which carries the Animator and
		// the tag that tells the two guns apart.
		shooting.gParent = gun;
		shooting.WORLDdecal = world;
		shooting.METALdecal = metal;
		shooting.gunfire_clip = Clip("gunfire");
		shooting.empty_clip = Clip("empty");
		shooting.running_clip = Clip("running");
	}

	static GameObject Target(string name, float x, int type)
	{
		// Targets stand in a row at height 1.3 and z = 20, left of the path. The caller adds the
		// collider, so each can have its own shape.
		var target = Make(name, x, 1.3f, 20);
		Shootable(target, type, "METAL");
		target.AddComponent<AudioSource>();
		target.AddComponent<ParticleSystem>();
		target.AddComponent<Animator>();
		return target;
	}

	static ShotPlayAnim Shot(GameObject target)
	{
		var shot = target.AddComponent<ShotPlayAnim>();
		shot.shotClip = Clip("clang");
		return shot;
	}

	/// <summary>
	/// Engine keeps objects in the order they are made and runs each frame's Start, FixedUpdate and
	/// Update in that order, so the HUD's scripts run before those on Globals, and those on Globals
	/// before the player's.
	/// </summary>
	static void Level()
	{
		// The HUD.
		var hud = Make("HUD", 0, 0, 0).transform;
		Text dialog = Label("Dialog", hud), time = Label("Time", hud), gameOver = Label("GameOver", hud);
		Label("Ammo", hud).gameObject.AddComponent<AmmoTextS>();
		Label("Score", hud).gameObject.AddComponent<ScoreManager>();
		Text counter = Label("MachinegunAmmo", hud);
		Slider health = Bar("Health", hud, 100), ammo = Bar("AmmoBar", hud, 0);
		var damage = Make("Damage", 0, 0, 0, hud).AddComponent<Image>();
		// Fully transparent at start.
		damage.color = Color.clear;

		var globals = Make("Globals", 0, 0, 0, null, "globals");
		var g = globals.AddComponent<Globals>();
		g.record_time = true;
		g.LocalCopyOfData = new SAVE();
		var manager = globals.AddComponent<GlobalManager>();
		manager.DialogtextObject = dialog;
		manager.TimetextObject = time;
		manager.GameOvertextObject = gameOver;
		// Index 0 is the title; once it loads, Host.Play and the loop in Program stop, so quitting
		// ends the run. SkipIndex 2 is the cutscene.
		manager.QuitIndex = 0;
		manager.SkipIndex = 2;
		manager.LevelStartTime = 120;
		// Index 1 is this level, so a game over reloads it; Engine.loads grows and Host reports
		// "scene 1" again.
		globals.AddComponent<GameOverManager>().gameOverIndex = 1;
		globals.AddComponent<AudioSource>();

		var music = Make("Music", 0, 0, 0, null, "music").AddComponent<AudioSource>();
		music.clip = Clip("theme");
		music.Play();

		// The player, with the camera and both guns.
		var player = Make("Player", 0, 1, 0, null, "Player");
		var body = player.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.drag = 10;
		player.AddComponent<CapsuleCollider>();
		player.AddComponent<AudioSource>();
		var playerHealth = player.AddComponent<PlayerHealth>();
		playerHealth.healthslider = health;
		playerHealth.ammoslider = ammo;
		playerHealth.damageImage = damage;
		playerHealth.hurtClip = Clip("hurt");
		playerHealth.deathClip = Clip("player death");
		var move = player.AddComponent<movement>();
		move.textObject = "Find the bomb and arm it before the time runs out.";
		move.DialogClip = Clip("briefing");
		move.ammo_counter = counter;
		// Host.End finds the camera by its "camera" tag and prints its rotation.
		var camera = Make("Camera", 0, 0.6f, 0, player.transform, "camera");
		camera.AddComponent<HideCursor>();
		// One template of each decal, shared by both guns.
		GameObject world = Decal("WorldDecal"), metal = Decal("MetalDecal");
		Gun("Pistol", "gPistol", camera, 25, world, metal);
		Gun("Machinegun", "gMachinegun", camera, 20, world, metal);

		// The ground, a wall between the start and the guards and a ramp.
		Shootable(Make("Floor", 0, -0.5f, 45), 1, "WORLD").gameObject.AddComponent<BoxCollider>().size = new Vector3(20, 1, 120);
		// The floor's box, centred at y -0.5 and z 45 and 120 long, puts its top at y 0 and spans
		// z -15 to 105 and x -10 to 10. The wall covers x -2 to 8 and y 0 to 3 around z 40,
		// leaving x -10 to -2 open.
		Shootable(Make("Wall", 3, 1.5f, 40), 1, "WORLD").gameObject.AddComponent<BoxCollider>().size = new Vector3(10, 3, 1);
		// To the right of the start, a ramp that rises 5 degrees towards +Z from the floor.
		var ramp = Make("Ramp", 4, 0.25f, 4);
		// The ramp is 8 units long, so it rises about 8 × sin 5° ≈ 0.7. Its ends sit about 0.35
		// below and above the centre height of 0.25.
		ramp.transform.rotation = Quaternion.Euler(new Vector3(-5, 0, 0));
		Shootable(ramp, 1, "WORLD").gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 0.2f, 8);

		// Along the way: ammo, a spinning fan, the machine gun crate and a hint.
		var pickup = Box<Pickup>("AmmoPickup", 0, 1, 4, new Vector3(1, 1, 1), true);
		pickup.rotate_speed = 90;
		pickup.pickupClip = Clip("ammo pickup");
		Still(pickup.gameObject);
		var fan = Make("Fan", -4, 3, 6);
		Still(fan);
		fan.AddComponent<RotateObject>().rotate_speed = 45;

		var crate = Box<Trigger>("MachinegunCrate", 0, 1, 10, new Vector3(2, 2, 2), true);
		crate.Gives_gun = 2;
		crate.countdown_inc = 30;
		// Group 1 also holds the Gate and the Spawner below.
		crate.group_id = 1;
		crate.textObject = "Machine gun! Thirty more seconds.";
		crate.pickupClip = Clip("pickup");
		crate.pickupClip2 = Clip("gun pickup");
		var hint = Box<Trigger>("Hint", 0, 1, 16, new Vector3(2, 2, 2), true);
		hint.Is_Blank_trigger = true;
		hint.group_id = -1;
		hint.textObject = "Shoot the targets on the left.";
		hint.textObject2 = "Then find the bomb past the wall.";

		// Shot targets: a rope, a bell, a bottle that falls and a swinging sign.
		var rope = Target("Rope", -1.5f, 100);
		rope.AddComponent<BoxCollider>();
		// eAgent6_Rope.Start looks up the Rigidbody, so Still must add one here. Unlike the other
		// three targets, the rope has no ShotPlayAnim.
		Still(rope);
		rope.AddComponent<eAgent6_Rope>();
		var bell = Target("Bell", -3f, 101);
		bell.AddComponent<CapsuleCollider>();
		Shot(bell).Dialogtext = "Ding!";
		var bottle = Target("Bottle", -4.5f, 102);
		bottle.AddComponent<BoxCollider>();
		Still(bottle);
		Shot(bottle);
		var sign = Target("Sign", -6f, 103);
		sign.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1, 1);
		Shot(sign);

		// The trigger groups: the crate opens the gate and starts the spawner.
		Group(Make("Gate", 0, 1.5f, 14), 1, true);
		var spawner = Make("Spawner", 0, 0, 60);
		Group(spawner, 1, false);
		spawner.AddComponent<AudioSource>().clip = Clip("siren");
		// The group numbers match fields set below: 3 is the spawner's group_id, 4 the guard's
		// onDeath_id, 5 the bomb zone's group_id and 6 its target_id.
		Group(Make("Siren", 0, 3, 60), 3, false);
		Group(Make("Alarm", 0, 3, 50), 4, false);
		Group(Make("BombLight", 0, 3, 75), 5, false);
		Group(Make("ExitBarrier", 0, 1.5f, 85), 6, true);

		// The guard the spawner sends: it sinks a second after it dies.
		var enemy = Make("Enemy", 0, 0, 0);
		Shootable(enemy, 0, "FLESH");
		Still(enemy);
		enemy.AddComponent<CapsuleCollider>();
		var reach = enemy.AddComponent<SphereCollider>();
		reach.isTrigger = true;
		reach.radius = 1.2f;
		enemy.AddComponent<AudioSource>();
		enemy.AddComponent<ParticleSystem>();
		// When the "Dead" trigger is set, the Animator stub schedules StartSinking on the guard's
		// behaviours one second later. Engine.Clone copies this event list into each clone's
		// Animator.
		enemy.AddComponent<Animator>().AddEvent("Dead", "StartSinking", 1f);
		// The agent stub walks straight toward its destination on the ground plane, at 3 units per
		// second.
		enemy.AddComponent<NavMeshAgent>().speed = 3;
		var enemyHealth = enemy.AddComponent<EnemyHealth>();
		enemyHealth.onDeath_id = 4;
		enemyHealth.Deathtext = "Guard down.";
		enemyHealth.deathClip = Clip("guard death");
		var enemyMovement = enemy.AddComponent<EnemyMovement>();
		enemyMovement.clip = Clip("growl");
		enemyMovement.textObject = "Guard: Stop right there!";
		enemy.AddComponent<EnemyAttack>();
		// As a prefab the guard is never found, updated or hit; only copies made from it take
		// part.
		Engine.MakePrefab(enemy);

		// The spawner starts inactive, so Engine neither wakes nor updates its EnemyManager until
		// the object is activated.
		var spawns = spawner.AddComponent<EnemyManager>();
		spawns.playerHealth = playerHealth;
		spawns.enemy = enemy;
		spawns.spawnTime = 2;
		// The spawn point is an ordinary scene object at (0, 1, 60).
		spawns.spawnPoints = new[] { Make("SpawnPoint", 0, 1, 60).transform };
		spawns.spawncount = 2;
		spawns.target_id = -1;
		spawns.group_id = 3;
		spawns.textObject = "Two guards are coming!";

		// Past the guards: health, the bomb and the way out.
		var pack = Box<HealthPack>("HealthPack", 0, 1, 65, new Vector3(1, 1, 1), true);
		pack.rotate_speed = 90;
		pack.pickupClip = Clip("health pickup");
		Still(pack.gameObject);

		// A 4-unit cube at z = 75, where the BombLight also stands.
		var bomb = Box<BombTrigger>("BombZone", 0, 1, 75, new Vector3(4, 4, 4), true);
		bomb.gameObject.AddComponent<AudioSource>().clip = Clip("ticking");
		bomb.group_id = 5;
		bomb.target_id = 6;
		bomb.target2_id = -1;
		bomb.target3_id = -1;
		bomb.textObject = "Arming the bomb (";
		bomb.textFinish = "Bomb armed! Get to the exit.";
		bomb.countdown_inc = 60;
		bomb.MusicChangeClip = Clip("escape");
		bomb.pickupClip = Clip("armed");
		bomb.firstActivatedClip = Clip("beep");

		// At z = 90, just past the ExitBarrier at z = 85; index 2 is the cutscene.
		Box<mTriggerExit>("Exit", 0, 1, 90, new Vector3(4, 4, 2), true).quitIndex = 2;
	}

	static void Cutscene()
	{
		// The cutscene's Globals object carries only an AudioSource.
		Make("Globals", 0, 0, 0, null, "globals").AddComponent<AudioSource>();
		GameObject cam1 = Make("CAM1", 0, 2, -5), cam2 = Make("CAM2", 3, 2, 0), cam3 = Make("CAM3", -3, 2, 0);
		// Only CAM1 starts active; Host reports the other cameras with "+" once they show.
		cam2.SetActive(false);
		cam3.SetActive(false);
		var agent7 = Make("Agent7", 1, 0, 0);
		agent7.AddComponent<Animator>();
		var boss = Make("Boss", -1, 0, 0);
		boss.AddComponent<Animator>();
		var scene = Make("Director", 0, 0, 0).AddComponent<whCutscene>();
		scene.agent7 = agent7;
		scene.boss = boss;
		scene.CAM1 = cam1;
		scene.CAM2 = cam2;
		scene.CAM3 = cam3;
		// The subtitle Text has no HUD parent; Host prints its changes as "Subtitle: ...".
		scene.textObject = Make("Subtitle", 0, 0, 0).AddComponent<Text>();
		scene.Dialog1 = Clip("line 1");
		scene.Dialog2 = Clip("line 2");
		scene.Dialog3 = Clip("line 3");
		scene.Dialog4 = Clip("line 4");
		scene.Dialog5 = Clip("line 5");
		// Index 0 is the title, whose loading ends the run.
		scene.quitIndex = 0;
	}
}
