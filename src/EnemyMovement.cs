using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Dormant until it has a clear line to the player, then chases every frame through the
/// NavMeshAgent.
/// </summary>
public class EnemyMovement : MonoBehaviour
{
	Transform player;               // Reference to the player's position.
	PlayerHealth playerHealth;      // Reference to the player's health.
	EnemyHealth enemyHealth;        // Reference to this enemy's health.
	public AudioClip clip;
	public AudioClip DialogClip;
	AudioSource audioSource;

    Ray shootRay;
    RaycastHit shootHit;
    int shootableMask;
    NavMeshAgent nav;               // Reference to the nav mesh agent.
    bool canSeePlayer = false;
    Animator anim;


    GameObject globalManagerObject;
    GlobalManager globalManager;
    public string textObject;


    void Awake ()
	{


        shootableMask = LayerMask.GetMask("Shootable");



        // Set up the references.
        player = GameObject.FindGameObjectWithTag ("Player").transform;
        playerHealth = player.GetComponent <PlayerHealth> ();
		audioSource = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
		enemyHealth = GetComponent <EnemyHealth> ();
		nav = GetComponent <NavMeshAgent> ();
       
        globalManagerObject = GameObject.FindGameObjectWithTag("globals");
        globalManager = globalManagerObject.GetComponent<GlobalManager>();

    }

    void Start () {
        

	}

    void Update ()
    {
        // IsInSight, flips always and forever this enemies walking states..
        // As long as it can see the player , when the enemy wakes up
        // Stop tracking that it can see the player
        
        if (canSeePlayer == false)
            canSeePlayer = IsInSight();
        else
        {
            // Once seen, IsInSight is no longer called: the enemy never loses the player, and the
            // wake sound and text play only once.
            anim.SetBool("Woken", true);
        }


        if (canSeePlayer == true)
        {
            if (enemyHealth.currentHealth > 0 && playerHealth.currentHealth > 0 && Globals.player_is_dead == false)
            {
                nav.SetDestination(player.position);
            }
            else
            {
                // The agent is disabled once either side is dead and isn't re-enabled here.
                nav.enabled = false;
            }
        }
        
    }

    /// <summary>
    /// Sight ignores facing; only blockers between the enemy and the player count.
    /// </summary>
    bool IsInSight()
    {
        bool inSight = true;

         shootRay.origin = transform.position;
         shootRay.direction = transform.forward;

        // Only colliders on the "Shootable" layer block sight, so walls must be on that layer.
        if (Physics.Linecast(shootRay.origin, player.position, out shootHit, shootableMask))
        {
            inSight = false;
        }

        // Player found, proceed to hunt..
        if (inSight == true)
        {
            anim.SetBool("Woken", true);
            audioSource.clip = clip;
            audioSource.Play();


            if (textObject != null && textObject.Length > 1)
                globalManager.DoText(textObject, 3f, DialogClip);

            
        }

        return inSight;
        
    }

}
