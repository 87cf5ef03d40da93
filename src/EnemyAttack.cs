using UnityEngine;

/// <summary>
/// Hurts the player every timeBetweenAttacks seconds while the player is inside this trigger and
/// this enemy is alive.
/// </summary>
public class EnemyAttack : MonoBehaviour {

    public float timeBetweenAttacks = 0.5f;     // The time in seconds between each attack.
    public int attackDamage = 10;               // The amount of health taken away per attack.


    Animator anim;                              // Reference to the animator component.
    GameObject player;                          // Reference to the player GameObject.
    PlayerHealth playerHealth;                  // Reference to the player's health.
    EnemyHealth enemyHealth;                    // Reference to this enemy's health.
    bool playerInRange;                         // Whether player is within the trigger collider and can be attacked.
    float timer;                                // Timer for counting up to the next attack.


    void Awake ()
    {
        // Setting up the references.
        player = GameObject.FindGameObjectWithTag ("Player");
        playerHealth = player.GetComponent <PlayerHealth> ();
        enemyHealth = GetComponent<EnemyHealth>();
        anim = GetComponent <Animator> ();
    }


    void OnTriggerEnter (Collider other)
    {
        // If the entering collider is the player...
        if(other.gameObject == player)
        {
            // ... the player is in range.
            playerInRange = true;
        }
    }


    void OnTriggerExit (Collider other)
    {
        // If the exiting collider is the player...
        if(other.gameObject == player)
        {
            // ... the player is no longer in range.
            playerInRange = false;
        }
    }


    void Start () {
		
	}

    /// <summary>
    /// The timer keeps counting out of range, so the first hit after the player enters can land at
    /// once.
    /// </summary>
    void Update ()
    {
        // Add the time since Update was last called to the timer.
        timer += Time.deltaTime;
        

        // If the timer exceeds the time between attacks, the player is in range and this enemy is alive...
        if (timer >= timeBetweenAttacks && playerInRange && enemyHealth.currentHealth > 0)
        {
            Attack ();
        }

        // If the player has zero or less health...
        if (playerHealth.currentHealth <= 0 || Globals.player_is_dead == true)
        {
            // Checked regardless of range, so every enemy switches animation when the player dies
            // or time runs out.
            anim.SetBool ("PlayerDead", true);
        }

    }


    void Attack ()
    {
        // Reset even when no damage is dealt, which keeps hits spaced.
        timer = 0f;

        // If the player has health to lose...
        if(playerHealth.currentHealth > 0 && Globals.player_is_dead == false)
        {
            // ... damage the player.
            playerHealth.TakeDamage (attackDamage);
        }
    }
}
