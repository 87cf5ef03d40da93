using UnityEngine;

/// <summary>
/// Health, death and sinking. Death disables colliders, physics and navigation, then fires the
/// onDeath_id group and death text.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    public int startingHealth = 100;            // The amount of health the enemy starts the game with.
    public int currentHealth;                   // The current health the enemy has.
    public float sinkSpeed = 2.5f;              // The speed at which the enemy sinks through the floor when dead.
    public int scoreValue = 10;                 // The amount added to the player's score when the enemy dies.


    // The id of the trigger to run once the enemy is killed
    public int onDeath_id;

    public GameObject pickupdrop;
    public GameObject healthdrop;

    public AudioClip deathClip;            

    ParticleSystem bloodSplat;                

    Animator anim;                              // Reference to the animator.
    AudioSource enemyAudio;                     // Reference to the audio source.
    ParticleSystem hitParticles;                // Reference to the particle system that plays when the enemy is damaged.
    CapsuleCollider capsuleCollider;            // Reference to the capsule collider.
    bool isDead;                                // Whether the enemy is dead.
    Rigidbody rb;
    
    bool isSinking;                             // Whether the enemy has started sinking through the floor.
    int random;

    GameObject globalManagerObject;
    GlobalManager globalManager;

    public string Deathtext;

    public AudioClip DialogClip;

    float sinkingTimer;

    void Awake ()
    {
        sinkingTimer = 0;

        // Setting up the references.
        anim = GetComponent <Animator> ();
        enemyAudio = GetComponent <AudioSource> ();
        capsuleCollider = GetComponent <CapsuleCollider> ();
        bloodSplat = GetComponent<ParticleSystem>();
       
        
        rb = GetComponent<Rigidbody>();
        
        globalManagerObject = GameObject.FindGameObjectWithTag("globals");
        globalManager = globalManagerObject.GetComponent<GlobalManager>();

        

        

        // Setting the current health when the enemy first spawns.
        currentHealth = startingHealth;


    }


    void Start () {
		

	}


    void Update ()
    {

        // If the enemy should be sinking...
        if (isSinking )
        {
            //... move the enemy down by the sinkSpeed per second.
            transform.Translate (-Vector3.up * sinkSpeed * Time.deltaTime);
        }
        

    }


    /// <summary>
    /// Damage after death is ignored, so Death runs only once. Example: 100 health and hits of 30
    /// give 70, 40, 10, then -20 and death on the fourth hit.
    /// </summary>
    public void TakeDamage (int amount, Vector3 hitPoint)
    {
        // If the enemy is dead...
        if(isDead)
            // ... no need to take damage so exit the function.
            return;

        // Play the hurt sound effect.
        enemyAudio.Play ();

        // Reduce the current health by the amount of damage sustained.
        currentHealth -= amount;
            
        // If the current health is less than or equal to zero...
        if(currentHealth <= 0)
        {
            // ... the enemy is dead.
            Death ();
        }
        else
        {
            // Needs a ParticleSystem on this same object.
            bloodSplat.Play();
        }
    }


    void Death ()
    {
        isDead = true;

        bloodSplat.Play();

        // Turn the collider into a trigger so shots can pass through it.
        capsuleCollider.isTrigger = true;
        // The collider is also switched off, so the body no longer blocks or receives anything.
        capsuleCollider.enabled = false;

        // Needs a SphereCollider here. Without one this line throws, and the animation, sound,
        // trigger and text below never run.
        GetComponent<SphereCollider>().enabled = false;

        GetComponent<Collider>().enabled = false;

        rb.isKinematic = true;


        // Stops the corpse from following the player.
        GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;

        // Tell the animator that the enemy is dead.
        anim.SetTrigger ("Dead");

        // Change the audio clip of the audio source to the death clip and play it.
        enemyAudio.clip = deathClip;
        enemyAudio.Play ();

        // Both 0 and -1 mean "no death trigger", so group 0 can't be fired by a death.
        if (onDeath_id != -1 && onDeath_id != 0 )
            globalManager.ActivateTrigger(onDeath_id);

        // Text shorter than two characters is skipped.
        if (Deathtext != null && Deathtext.Length > 1)
            globalManager.DoText(Deathtext, 3f, DialogClip);
    }

       

    /// <summary>
    /// The only place score is awarded. The object goes 2 s later; at sinkSpeed 2.5 it sinks about
    /// 5 units first.
    /// </summary>
    public void StartSinking ()
    {
        random = UnityEngine.Random.Range(0, 2);
        // Find and disable the Nav Mesh Agent.
        GetComponent <UnityEngine.AI.NavMeshAgent> ().enabled = false;

        // Find the rigidbody component and make it kinematic (since we use Translate to sink the enemy).
        GetComponent <Rigidbody> ().isKinematic = true;

        // The enemy should no sink.
        isSinking = true;

        // Increase the score by the enemy's score value.
        ScoreManager.score += scoreValue;

        // After 2 seconds destory the enemy.
        Destroy (gameObject, 2f);
    }
}
