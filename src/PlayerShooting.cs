using UnityEngine;

/// <summary>
/// Turns the gun model (gParent) toward targets with auto-aim, fires hit rays, spawns decals, and
/// runs the sprint state that sets the global move speeds.
/// </summary>
public class PlayerShooting : MonoBehaviour
{
    public int damagePerShot;                   // The damage inflicted by each bullet.
    public float timeBetweenBullets;            // The time between each shot.
    public float range;                         // The distance the gun can fire.
    public GameObject WORLDdecal;
    public GameObject METALdecal;
    public GameObject gunCasingsOBJ;
    
    float timer;                                // A timer to determine when to fire.
    float autoAimResettimer;
    Ray shootRay;                                   // A ray from the gun end forwards.
    RaycastHit shootHit;                            // A raycast hit to get information about what was hit.
    int shootableMask;                              // A layer mask so the raycast only hits things on the shootable layer.
    ParticleSystem gunParticles;                    // Reference to the particle system.
    ParticleSystem gunCasings;                    // Reference to the particle system.
    Transform AimingTransform;
    LineRenderer gunLine;                           // Reference to the line renderer.
    AudioSource gunAudio;                           // Reference to the audio source.
    Light gunLight;                                 // Reference to the light component.
    string decaltype;
    Vector3 vec3_rotate;
    Vector3 decal_new_position;
    Vector3 Original_lookat_foward;
    Vector3 LookatPoint;
    float effectsDisplayTime = 0.2f;
    float aim_check_delay_timer;
    Quaternion AimCheck;
    
	public GameObject gParent;
    GameObject gRoot;
    GameObject gTemp;
    GameObject gCamera;
    
   Animator gAnim;
   
	public AudioClip empty_clip;
	public AudioClip gunfire_clip;
	public AudioClip running_clip;
	
	Vector3 vec3;

	int localType;
	bool finished;
	bool ResetAim;
	
	bool runReset;

	void Awake ()
    {
        shootableMask = LayerMask.GetMask ("Shootable");
		gCamera = GameObject.FindGameObjectWithTag("camera");
		gRoot = GameObject.FindGameObjectWithTag("Player");
   		if( gParent != null)
   		{
			Original_lookat_foward = gParent.transform.forward;
			gAnim = gParent.GetComponent<Animator>();
		}
		gunParticles = GetComponent<ParticleSystem> ();
		if( gunCasingsOBJ != null)gunCasings = gunCasingsOBJ.GetComponent<ParticleSystem> ();
        gunLine = GetComponent <LineRenderer> ();
        gunAudio = GetComponent<AudioSource> ();
        gunLight = GetComponent<Light> ();
		aim_check_delay_timer = 0.0f;
		
		Globals.player_is_running = false;
		running_timer = 0.0f;
		running_state = 0;
	}


	void Start()
	{
		
		// -1 means no LOCAL component was found.
		localType = -1;
	}

	float running_timer;
	int running_state;
	
	void Update ()
    {
    	running_timer += Time.deltaTime;


        shootableMask = LayerMask.GetMask ("Shootable");
		
		if(gRoot != null && gParent != null)
		{

			vec3 = Vector3.zero;
			LookatPoint = gParent.transform.position + (gRoot.transform.forward);
		
		}
        
        // Auto-aim probes widen step by step: centre (1), then ±0.065 (2, 0), then ±0.12 (3, 4).
        // Widening stops once a probe finds a type 0 target. Within one step both probes run, so a
        // hit from the later one overrides the earlier.
        if( gParent != null)
        {
        	Globals.gun_aim = -1;
			Check_Shoot(1);
        
			if(Globals.gun_aim == -1)
			{
				Check_Shoot(2);
				Check_Shoot(0);
            
	        	if(Globals.gun_aim == -1)
	        	{
					Check_Shoot(3);
					Check_Shoot(4);
				}
			}

			// While sprinting the aim point drops 0.25 below forward, replacing any auto-aim
			// point.
			if( Globals.player_is_running == true)
			{
				vec3 = new Vector3(0.0f, -0.25f, 0.0f);
				LookatPoint = gParent.transform.position + (gRoot.transform.forward) + vec3;
			} 
            
			// With no target the gun eases toward the camera at t = deltaTime * 3. Aiming at a
			// target or sprinting turns it faster, at deltaTime * 10.
			if( Globals.gun_aim == -1 && Globals.player_is_running == false)
	       	{
    			gParent.transform.rotation = Quaternion.Slerp(gParent.transform.rotation, gCamera.transform.rotation, Time.deltaTime * 3.0f);
    			}
    		else
    		{
   				gParent.transform.rotation = Quaternion.Slerp(gParent.transform.rotation, Quaternion.LookRotation (LookatPoint - gParent.transform.position), Time.deltaTime * 10.0f);
   			}
   		}


        autoAimResettimer += Time.deltaTime;
    	timer += Time.deltaTime;
    	
    	// Shot interval: 0.15 s for the pistol and shotgun, 0.1 s for the machine gun.
    	if(Globals.player_weapon == 1) timeBetweenBullets = 0.15f;
    	if(Globals.player_weapon == 2) timeBetweenBullets = 0.1f;
    	if(Globals.player_weapon == 3) timeBetweenBullets = 0.15f;
		
        // If the Fire1 button is being press and it's time to fire...
       	if( Globals.player_is_running == false && Globals.player_weapon == 1 && Globals.player_is_dead == false && Input.GetButtonDown ("Fire1") && timer > timeBetweenBullets && Globals.ammo_count > 0)
        {
            // ... shoot the gun.
            Shoot ();
        }

       	// The machine gun fires while the button is held. mgun_bullets drops on every eligible
       	// frame even when no shot is fired, and the timer is not reset then. That takes it
       	// negative, which movement uses to return to the pistol. The empty sound plays only at
       	// exactly 0.
       	if( Globals.player_is_running == false && Globals.player_weapon == 2 && Globals.player_is_dead == false && Input.GetButton ("Fire1") && timer > timeBetweenBullets)
        {
        	if( Globals.mgun_bullets > 0 && Globals.ammo_count > 0)Shoot ();
			Globals.mgun_bullets--;
			if( Globals.mgun_bullets == 0)
			{
				gunAudio.clip = empty_clip;
				gunAudio.Play ();
			}
        }
        
        // Sprint states: 0 is ready, 1 is sprinting while Fire3 is held (at most 2.5 s), and 2 is
        // a 2.5 s cooldown before the next sprint.
        if( running_state == 0 && Input.GetButtonDown ("Fire3"))
        {
			gunAudio.clip = running_clip;
			gunAudio.Play ();

			running_timer = 0.0f;
			running_state = 1;
			Globals.player_is_running = true;
        }
        
        if( running_state == 1 && Input.GetButtonUp ("Fire3"))
        {
	            running_state = 2;
			running_timer = 0.0f;
			Globals.player_is_running = false;
        }
        
        if( running_timer > 2.5f)
        {
	        // The state 2 check must come before the state 1 check. Both sit inside one timer
	        // test, so swapping them would take a timed-out sprint straight to 0 and skip the
	        // cooldown.
	        if(running_state == 2)
	        {
	            running_state = 0;
			running_timer = 0.0f;
		    	Globals.player_is_running = false;
        }

        if(running_state == 1)
         {
	            running_state = 2;
			running_timer = 0.0f;
		    	Globals.player_is_running = false;
         }
        }
        
        // movement.Move reads these. Force is 120 when sprinting versus 80, and turning is 200
        // versus 150 degrees per second.
        if( running_state == 1)
        {
        	Globals.player_run_speed_V = 120;
        	Globals.player_run_speed_S = 120;
	       Globals.player_run_speed_H = 200;
        }
        else
        {
        	Globals.player_run_speed_V = 80;
        	Globals.player_run_speed_S = 80;
	       Globals.player_run_speed_H = 150;
        }
        
        // If the timer has exceeded the proportion of timeBetweenBullets that the effects should be displayed for...
        if(timer >= timeBetweenBullets * effectsDisplayTime)
        {
            // ... disable the effects.
            DisableEffects ();
        }
    }
    
    
    /// <summary>
    /// One auto-aim probe. The offset is added to the unit forward vector: 0.065 tilts it about
    /// 3.7° and 0.12 about 6.8° when the gun faces level.
    /// </summary>
    void Check_Shoot(int aim_type)
    {
		// Set the shootRay so that it starts at the end of the gun and points forward from the barrel.
		shootRay.origin = gParent.transform.position;
		
		vec3 = Vector3.zero;
		
        if( aim_type == 0) vec3 = new Vector3(0.0f, 0.065f, 0.0f);
        if( aim_type == 1) vec3 = Vector3.zero;
        if( aim_type == 2) vec3 = new Vector3(0.0f, -0.065f, 0.0f);
        if( aim_type == 3) vec3 = new Vector3(0.0f, -0.12f, 0.0f);
        if( aim_type == 4) vec3 = new Vector3(0.0f, 0.12f, 0.0f);

		shootRay.direction = gParent.transform.forward + vec3;
		
        // Perform the raycast against gameobjects on the shootable layer and if it hits something...
        finished = false;
		localType = -1;

        // Only the first Shootable collider counts. A target hidden behind another object is not
        // picked up.
        if (Physics.Raycast (shootRay, out shootHit, range, shootableMask))
        {
        	if( finished == false)
        	{
		        // Find the LOCAL script on the object hit.
				LOCAL localMe = shootHit.collider.GetComponent<LOCAL>();

				if(localMe != null)
				{
					localType = localMe.type;
					decaltype = localMe.decaltype;
				}

		        	if(localType == 0)
		        	{
						Globals.gun_aim = aim_type;
						LookatPoint = shootHit.transform.position;
						// The aim point is lifted 0.3 above the target's origin.
						LookatPoint.y += 0.3f;
					}
				}
				finished = true;
			}
        	else
        	{
				finished = true;
        	}
    }
    
    /// <summary>
    /// Fires one ray from this transform and applies its effects, decal and damage.
    /// </summary>
    void Shoot ()
    {
		Globals.gTotalBullets++;
		Globals.ammo_count--;
		Globals.ShotFired = true;

   		if( gAnim != null)
   		{
   			gAnim.SetBool ("isShooting", true);
   			gAnim.Play("FIRE");
		}

        // Reset the timer.
        timer = 0f;
		gunAudio.clip = gunfire_clip;
        gunAudio.Play ();
        gunLight.enabled = true;
        
   		if( gunCasings != null)
   		{
			// Stop before Play restarts the casing burst on every shot.
			gunCasings.Stop ();
			gunCasings.Play ();
		}

        gunLine.enabled = true;
        gunLine.SetPosition (0, transform.position);

        // Set the shootRay so that it starts at the end of the gun and points forward from the barrel.
        shootRay.origin = transform.position;
        
        // Only the machine gun gets spread: up to ±0.02 per axis, about 1.1°.
        vec3.x = Random.Range (-0.02f, 0.02f);
        vec3.y = Random.Range (-0.02f, 0.02f);
        vec3.z = Random.Range (-0.02f, 0.02f);

        if( Globals.player_weapon == 2)
        {
	        shootRay.direction = transform.forward + vec3;
        }
        else
        {
	        shootRay.direction = transform.forward;
        }

        // Perform the raycast against gameobjects on the shootable layer and if it hits something...
		localType = -1;
		decaltype = null;
		finished = false;
		
        if (Physics.Raycast (shootRay, out shootHit, range, shootableMask))
        {
        	if( finished == false)
        	{
				// Find the LOCAL script on the object hit.
				LOCAL localMe = shootHit.collider.GetComponent<LOCAL>();

				if(localMe != null)
				{
					localType = localMe.type;
					decaltype = localMe.decaltype;
				}

				// The decal faces along the hit normal at the hit point.
				vec3_rotate = Quaternion.LookRotation (shootHit.normal).eulerAngles;
				Quaternion decal_rotation = Quaternion.Euler (vec3_rotate);
				decal_new_position = shootHit.point;
				if( decaltype == "WORLD") Instantiate (WORLDdecal, decal_new_position, decal_rotation);
				if( decaltype == "METAL") Instantiate (METALdecal, decal_new_position, decal_rotation);

				if(localType == 0)
		        	{
			        // Try and find an EnemyHealth script on the gameobject hit.
					EnemyHealth enemyHealth = shootHit.collider.GetComponent <EnemyHealth>();

					// If the EnemyHealth component exist...
					if(enemyHealth != null)
					{
						// ... the enemy should take damage.
						enemyHealth.TakeDamage (damagePerShot, shootHit.point);
		            	Globals.gTotalTargets++;
					}
				}
				
				if(localType == 100)
		        	{
					// Types 100 to 103 require the matching component on the same collider.
					eAgent6_Rope eRope = shootHit.collider.GetComponent<eAgent6_Rope>();

			        	eRope.Triggerme();
		            Globals.gTotalTargets++;
				}
				
				if(localType == 101)
   		     	{
					ShotPlayAnim ShotPlayA = shootHit.collider.GetComponent<ShotPlayAnim>();

			        	ShotPlayA.TriggerShotAnim();
		            Globals.gTotalTargets++;
			    	}

				if(localType == 102)
		        	{
					ShotPlayAnim ShotPlayA = shootHit.collider.GetComponent<ShotPlayAnim>();

			        	ShotPlayA.TriggerShotBreakableAnim();
		            Globals.gTotalTargets++;
			    	}
					
				if(localType == 103)
		        	{
					ShotPlayAnim ShotPlayA = shootHit.collider.GetComponent<ShotPlayAnim>();

			        	ShotPlayA.TriggerShotAnimLoop();
		            Globals.gTotalTargets++;
				}

			// Set the second position of the line renderer to the point the raycast hit.
			gunLine.SetPosition (1, shootHit.point);
			
			if( decaltype != "BOTTLE")
			{
        			finished = true;
        		}

        	}
			}
        	else
        	{
			// If the raycast didn't hit anything on the shootable layer...
			// ... set the second position of the line renderer to the fullest extent of the gun's range.
			gunLine.SetPosition (1, shootRay.origin + shootRay.direction * range);
        		finished = true;
        	}
    }


    /// <summary>
    /// Public because PlayerHealth.Death calls it.
    /// </summary>
    public void DisableEffects ()
    {
		Globals.ShotFired = false;
        // Disable the line renderer and the light.
        gunLine.enabled = false;
        gunLight.enabled = false;

   		if( gAnim != null)gAnim.SetBool ("isShooting", false);
    }
}
