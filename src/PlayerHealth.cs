using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Tracks player health, drives the health and ammo sliders and the damage flash, and shuts down
/// control on death.
/// </summary>
public class PlayerHealth : MonoBehaviour
{
    public int startingHealth = 100;            // The amount of health the player starts the game with.
    public int currentHealth;                   // The current health the player has.
    public Slider healthslider;                                     // Reference to the UI's health bar.
    public Slider ammoslider;                                     // Reference to the UI's ammo bar.
    public Image damageImage;                                       // Reference to an image to flash on the screen on being hurt.
    public AudioClip deathClip;                                     // The audio clip to play when the player dies.
    public AudioClip hurtClip;                                     // The audio clip to play when the player is hurt.
    public float flashSpeed = 5f;                               // The speed the damageImage will fade at.
    public Color flashColour = Color.red;       // The colour the damageImage is set to, to flash.


    AudioSource playerAudio;                                    // Reference to the AudioSource component.
    movement playerMovement;                              // Reference to the player's movement.
    PlayerShooting playerShooting;                              // Reference to the PlayerShooting script.
    bool isDead;                                                // Whether the player is dead.
    bool damaged;                                               // True when the player gets damaged.

    GameObject gPistol;
    GameObject gMachinegun;
    GameObject gShotgun;
   Animator gPistol_anim;
   Animator gMachinegun_anim;
   Animator gShotgun_anim;

    void Awake ()
    {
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
        // Setting up the references.
        playerAudio = GetComponent <AudioSource> ();
        // Health is set in Awake so it is valid before any other script's Start or trigger reads
        // it.
        playerMovement = GetComponent <movement> ();
        playerShooting = GetComponentInChildren <PlayerShooting> ();

        // Set the initial health of the player.
        currentHealth = startingHealth;
    }


    void Start ()
    {

    }
    
    void Update ()
    {
    	// The ammo bar mirrors Globals.ammo_count every frame.
    	ammoslider.value = Globals.ammo_count;
   
   	
        // If the player has just been damaged...
        if(damaged) 
        {
            // ... set the colour of the damageImage to the flash colour.
            damageImage.color = flashColour;
        }
        // Otherwise...
        else
        {
            // ... transition the colour back to clear.
            damageImage.color = Color.Lerp (damageImage.color, Color.clear, flashSpeed * Time.deltaTime);
        }

        // Reset the damaged flag.
        damaged = false;
    }


    public void TakeDamage (int amount)
    {
        // Set the damaged flag so the screen will flash.
        damaged = true;

        // Health can go below zero. The slider clamps the shown value to its own range.
        currentHealth -= amount;
        
        healthslider.value = currentHealth;

        // Play the hurt sound effect.
        playerAudio.clip = hurtClip;
        playerAudio.Play ();

        // If the player has lost all it's health and the death flag hasn't been set yet...
        if(currentHealth <= 0 && !isDead)
        {
            // ... it should die.
            Death ();
        }
    }

    public void GainHealth (int amount)
    {
        // Capped at startingHealth, so 90 + 25 gives 100.
        currentHealth += amount;
        
        if( currentHealth > startingHealth)
        	currentHealth = startingHealth;
        
        healthslider.value = currentHealth;
    }

    void Death ()
    {
        // Set the death flag so this function won't be called again.
        isDead = true;
        // Movement and shooting read this global to stop input.
        Globals.player_is_dead = true;

   		// Only the active weapon's animator gets the death trigger.
   		if( gPistol_anim != null)if(Globals.player_weapon == 1)  gPistol_anim.SetTrigger("isDead");
  		if( gMachinegun_anim != null)if(Globals.player_weapon == 2)  gMachinegun_anim.SetTrigger("isDead");
  		if( gShotgun_anim != null)if(Globals.player_weapon == 3)  gShotgun_anim.SetTrigger("isDead");
        // Turn off any remaining shooting effects.
        playerShooting.DisableEffects ();
        playerAudio.clip = deathClip;
        playerAudio.Play ();

        // Turn off the player.
        playerMovement.enabled = false;
        playerShooting.enabled = false;
    }
}
