/*
 * Drives the player each physics step from input: forward force from the Vertical axis, sideways
 * force from the Z and X keys, and turning from the Horizontal axis, all scaled by run speeds held
 * in Globals. Each frame it also casts rays down and ahead of the player to estimate floor slope
 * and eases the camera's pitch toward it. It plays a one-time opening dialog line and handles
 * pistol and machine-gun switching with a 0.4 s cooldown. Weapon choice lives in
 * Globals.player_weapon, which SwitchGun turns into which weapon object is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class movement : MonoBehaviour
{

	public float speed_h;
	public float speed_v;
	
	Vector3 move_h;
	Vector3 move_v;

	Rigidbody playerRigidBody;              // Reference to the player's rigidbody.

	public string textObject;
	public string textObject1;
	public string textObject2;
	public Text ammo_counter;
	
	public AudioClip DialogClip;
	public AudioClip DialogClip1;
	public AudioClip DialogClip2;
	
	public bool test_guns;
	
    GameObject gPistol;
    GameObject gMachinegun;
    GameObject gShotgun;
    GameObject gCamera;
    GameObject gRoot;
    
 Animator gPistol_anim;
 Animator gMachinegun_anim;
 Animator gShotgun_anim;

	GameObject globalManagerObject;
	GlobalManager globalManager;
	PlayerHealth playerHealth;
	
	Vector3 cLookatPoint;
	Vector3 vec3;

	Ray shootRay;
	RaycastHit shootHit;
	Ray shootRay_forward;
	RaycastHit shootHit_forward;
	Ray shootRay_forward2;
	RaycastHit shootHit_forward2;

	int shootableMask;
	Vector3 vec3_rotate;
	Quaternion rotation_obj;
	float slope_difference;
	float slope_difference2;
	
	bool slope_is_going_up;
	float floor_angle;
	
	float gun_switch_timer;
	
	/// <summary>
	/// The weapon and Player lookups tolerate a missing object, while the globals-tagged object
	/// with its GlobalManager is required.
	/// </summary>
	void Start ()
	{
		gCamera = GameObject.FindGameObjectWithTag("camera");
		gRoot = GameObject.FindGameObjectWithTag("Player");
		if( gRoot != null)
		{
			playerRigidBody = gRoot.GetComponent<Rigidbody>();
			playerHealth = gRoot.GetComponent<PlayerHealth>();
		}
		gPistol = GameObject.FindGameObjectWithTag("gPistol");
		if( gPistol != null)
		{
			gPistol_anim = gPistol.GetComponent<Animator>();
		}
		gMachinegun = GameObject.FindGameObjectWithTag("gMachinegun");
		if( gMachinegun != null)
		{
			gMachinegun_anim = gMachinegun.GetComponent<Animator>();
		}
		gShotgun = GameObject.FindGameObjectWithTag("gShotgun");
		if( gShotgun != null)
		{
			gShotgun_anim = gShotgun.GetComponent<Animator>();
		}
		globalManagerObject = GameObject.FindGameObjectWithTag("globals");
		globalManager = globalManagerObject.GetComponent<GlobalManager>();
		gun_switch_timer = 0.0f;
		
		// Every scene begins with the pistol shown and the other weapons hidden.
		Globals.player_weapon = 1;
		SwitchGun();

   		if( ammo_counter != null)
   		{
		   	ammo_counter.text = " ";
    	}
	}

	float timer;
	bool start_dialog;
	int localType;
	bool finished;
	
	void Update()
	{
		timer += Time.deltaTime;
		gun_switch_timer += Time.deltaTime;

		shootableMask = LayerMask.GetMask ("Shootable");
		
		if(gRoot != null)
		{
			GetFloorAngle();
			vec3_rotate = gRoot.transform.rotation.eulerAngles;
			// 360 plus the slope gives the same pitch as the slope alone; for example −5 becomes
			// 355, tilting the camera by −5° while keeping the player's yaw and roll.
			vec3_rotate.x = 360 + slope_difference;
			rotation_obj = Quaternion.Euler (vec3_rotate);

  			if( gCamera != null)
			{
				// Slerping by 3×deltaTime each frame eases the camera toward that rotation, so
				// slope changes blend in over several frames instead of snapping.
				gCamera.transform.rotation = Quaternion.Slerp (gCamera.transform.rotation, rotation_obj, Time.deltaTime * 3.0f);
			}
		}


		// Plays the opening line once, 0.4 s after the scene starts, choosing text and clip by
		// Globals.level_sequence; a missing clip or text of one character or less skips it.
		if( start_dialog == false && timer > 0.4f)
		{
			start_dialog = true;
			if(Globals.level_sequence == 0) if(DialogClip != null) if( textObject != null && textObject.Length > 1)globalManager.DoText (textObject, 3.0f, DialogClip);
			if(Globals.level_sequence == 1) if(DialogClip1 != null) if( textObject1 != null && textObject1.Length > 1)globalManager.DoText (textObject1, 3.0f, DialogClip1);
			if(Globals.level_sequence == 2) if(DialogClip2 != null) if( textObject2 != null && textObject2.Length > 1)globalManager.DoText (textObject2, 3.0f, DialogClip2);
		}
		
		if( Globals.player_is_dead == false && gun_switch_timer > 0.4f)
		{
			// && binds tighter than ||, so a pending switch_the_gun_to request works on its own,
			// while the number keys only work when test_guns is set; resetting gun_switch_timer
			// also stops the next block from firing in the same frame.
			if( Globals.switch_the_gun_to == 1 || test_guns == true && Input.GetKey("1") == true)
			{
				Globals.player_weapon = 1;
				SwitchGun();
				gun_switch_timer = 0.0f;
				Globals.switch_the_gun_to = 0;
				Globals.player_is_running = false;
			}
		}
		if( Globals.player_is_dead == false && gun_switch_timer > 0.4f)
		{
			if( Globals.switch_the_gun_to == 2 || test_guns == true && Input.GetKey("2")== true)
			{
				Globals.player_weapon = 2;
				// Each switch to the machine gun refills it to 99 rounds.
				Globals.mgun_bullets = 99;
				SwitchGun();
				gun_switch_timer = 0.0f;
				Globals.switch_the_gun_to = 0;
				Globals.player_is_running = false;
			}
		}

		if(Globals.player_weapon == 2)
		{
			// PlayerShooting keeps decrementing mgun_bullets while Fire1 is held, even at zero, so
			// it reaches −1 once empty, and that drops the player back to the pistol.
			if(Globals.mgun_bullets < 0)
			{
				Globals.player_weapon = 1;
				SwitchGun();
				gun_switch_timer = 0.0f;
				Globals.player_is_running = false;
			}
		}
		// The counter is blanked every frame and filled only while the machine gun is held with
		// zero or more rounds, for example "AMMO :42".
		if( ammo_counter != null)
		{
		   	ammo_counter.text = " ";
		}

		if(ammo_counter != null && Globals.player_weapon == 2 && Globals.mgun_bullets >= 0)
		{
		   	ammo_counter.text = "AMMO :"+Globals.mgun_bullets;
		}
	}

	float myY;
	float targetY;
	float targetY2;
	
	/// <summary>
	/// Estimates the floor slope from three rays of length 1.3 on the Shootable layer and leaves
	/// the result, in degrees, in slope_difference for the camera pitch in Update.
	/// </summary>
	void GetFloorAngle()
	{
        slope_difference = 0;
		slope_difference2 = 0;
		shootRay.origin = gRoot.transform.position;
		shootRay.direction = new Vector3(0.0f, -1.0f, 0.0f);
		
		// myY keeps its previous value when this downward ray misses.
		if(Physics.Raycast (shootRay, out shootHit, 1.3f, shootableMask))
   		{
			myY = shootHit.point.y;
			
			Debug.DrawRay(shootRay.origin, shootRay.direction, Color.red);
		}


		shootRay_forward.origin = gRoot.transform.position;
		// Both forward rays point down and ahead; this steeper one hits the floor closer to the
		// player than the second one.
		shootRay_forward.direction = gRoot.transform.forward + new Vector3(0.0f, -2.75f, 0.0f);
		
		if(Physics.Raycast (shootRay_forward, out shootHit_forward, 1.3f, shootableMask))
   		{
			vec3_rotate = Quaternion.LookRotation(shootHit_forward.normal).eulerAngles;
			vec3_rotate.x += 90.0f;
			// A flat floor's normal (0,1,0) gives an x angle of 270, so 360 − (270 + 90) = 0; a
			// normal 10° off vertical gives 280 and so −10.
			slope_difference = 360 - vec3_rotate.x;

			// Readings of 30° or more either way, such as walls, count as flat.
			if(slope_difference <= -30 || slope_difference >= 30)
			{
				slope_difference = 0.0f;
			} 

			targetY = shootHit_forward.point.y;
			
			Debug.DrawRay(shootRay_forward.origin, shootRay_forward.direction, Color.green);
		}


		shootRay_forward2.origin = gRoot.transform.position;
		shootRay_forward2.direction = gRoot.transform.forward  + new Vector3(0.0f, -1.0f, 0.0f);
		
		if(Physics.Raycast (shootRay_forward2, out shootHit_forward2, 1.3f, shootableMask))
   		{
			vec3_rotate = Quaternion.LookRotation(shootHit_forward2.normal).eulerAngles;
			vec3_rotate.x += 90.0f;
			slope_difference2 = 360 - vec3_rotate.x;

			if(slope_difference2 <= -30 || slope_difference2 >= 30)
			{
				slope_difference2 = 0.0f;
			}

			targetY2 = shootHit_forward2.point.y;
			Debug.DrawRay(shootRay_forward2.origin, shootRay_forward2.direction, Color.cyan);
		}

		// Each reading is halved so the two add up to their average, and flips sign when the
		// player's floor point is higher than where that ray hit; readings 10 and 6 with both hits
		// at or above myY give 5 + 3 = 8.
		slope_difference /= 2.0f;
		slope_difference2 /= 2.0f;
		
		if(myY > targetY) slope_difference *= -1.0f;
		if(myY > targetY2) slope_difference2 *= -1.0f;

		slope_difference += slope_difference2;
		
		Debug.Log(" slope_difference "+slope_difference+" slope_difference2 "+slope_difference2);
		
	}
	
	void FixedUpdate ()
	{
		// Store the input axes.
		float h = 0;
		
		// X is checked after Z, so holding both gives h = −1.
		bool KeyX = Input.GetKey(KeyCode.X);
		bool KeyZ = Input.GetKey(KeyCode.Z);
		if(KeyZ == true)
		{
			h = 1;
		}
		if(KeyX == true)
		{
			h = -1;
		}

		float m = Input.GetAxis ("Horizontal");

		float v = Input.GetAxis ("Vertical");

		// Move the player around the scene.
		if(Globals.player_is_dead == false)
		{
			// The Vertical axis (v) drives forward motion and the Horizontal axis (m) drives
			// turning.
			Move (h, v, m);
 		}
		
   	}
   	
	/// <summary>
	/// Hides all three weapons, then shows the one matching Globals.player_weapon; a value outside
	/// 1–3 leaves none visible.
	/// </summary>
	void SwitchGun ()
	{
		if( gPistol != null)
		{
    			gPistol.SetActive(false);
   		}
  		if( gMachinegun != null)
		{
    			gMachinegun.SetActive(false);
   		}
  		if( gShotgun != null)
		{
    			gShotgun.SetActive(false);
   		}

		if( gPistol != null)if(Globals.player_weapon == 1) gPistol.SetActive(true);
		if( gMachinegun != null)if(Globals.player_weapon == 2) gMachinegun.SetActive(true);
		if( gShotgun != null)if(Globals.player_weapon == 3) gShotgun.SetActive(true);
	}
	
	/// <summary>
	/// Only v sets the current weapon's isMoving flag; sideways and turning input leave it as it
	/// was.
	/// </summary>
	void Move (float h, float v, float m)
	{
		// Turn the player to face this direction.
   			
   		if( v == 0.0f)
   		{
   			if( gPistol_anim != null)if(Globals.player_weapon == 1)  gPistol_anim.SetBool("isMoving", false);
  			if( gMachinegun_anim != null)if(Globals.player_weapon == 2)  gMachinegun_anim.SetBool("isMoving", false);
  			if( gShotgun_anim != null)if(Globals.player_weapon == 3)  gShotgun_anim.SetBool("isMoving", false);
   		}
   		else
   		{
   			if( gPistol_anim != null)if(Globals.player_weapon == 1)  gPistol_anim.SetBool("isMoving", true);
  			if( gMachinegun_anim != null)if(Globals.player_weapon == 2)  gMachinegun_anim.SetBool("isMoving", true);
  			if( gShotgun_anim != null)if(Globals.player_weapon == 3)  gShotgun_anim.SetBool("isMoving", true);
   		}
   
		// h = 1 (key Z) pushes left and h = −1 (key X) pushes right in the player's local frame,
		// with force player_run_speed_S, which PlayerShooting sets to 80, or 120 while running.
		if( h == 1.0f)
		{
			playerRigidBody.AddRelativeForce(Vector3.left * Globals.player_run_speed_S);
    	}
		if( h == -1.0f)
		{
			playerRigidBody.AddRelativeForce(Vector3.right * Globals.player_run_speed_S);
		}
   		
		if( v != 0.0f)
		{
			// v scales the forward force, so an axis value of 0.5 at speed 80 adds a force of 40.
			playerRigidBody.AddRelativeForce(Vector3.forward * v * Globals.player_run_speed_V);
		}
		
		if( m != 0.0f)
		{
			// Turns about the local up axis by m × player_run_speed_H degrees per second; with m =
			// 1, speed 150 and a 0.02 s physics step that is 3° per step.
			move_h.Set (0.0f, m, 0.0f);
			move_h *= Globals.player_run_speed_H * Time.deltaTime;
		
			Quaternion turn_h = Quaternion.Euler (move_h);
			playerRigidBody.MoveRotation (transform.rotation * turn_h);
		}
	}
}
