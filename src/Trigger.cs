/*
 * When the live player enters this trigger, it fires once: it adds countdown_inc to
 * Globals.countdown, shows the first dialog through GlobalManager.DoText, plays pickup sounds on
 * the player's AudioSource and reports group_id to GlobalManager.ActivateTrigger. It may then
 * deactivate and destroy itself and set the gun switch. A second dialog line is queued and shown
 * by FixedUpdate three seconds later. Start must have found the "Player" and "globals" objects
 * before any enter event.
 */
using UnityEngine;

// handles sounds and movement
public class Trigger : MonoBehaviour
{
    public AudioClip pickupClip;
    public AudioClip pickupClip2;       // it is often necessary to have a secondary pickup sound for when we have finished a full group
    public int group_id;
    private GameObject player;

    // when true, do not set non-active or destroy
    public bool Is_Blank_trigger;

    // Give a new gun if this number is greater than 1
    public int Gives_gun;

    public float countdown_inc;

    private AudioSource playerAudio;
    private Rigidbody clipRigidBody;
    private Vector3 move_rotation;
    private PlayerHealth playerHealth;
    private bool destroying;
    private GameObject globalManagerObject;
    private GlobalManager globalManager;
    // strings that play on each trigger
    public string textObject;
    public string textObject2;
    public AudioClip DialogClip;
    public AudioClip DialogClip2;
    private bool do_second_text;
    float timer;

    // Use this for initialization
    void Start()
    {
        destroying = false;
        player = GameObject.FindGameObjectWithTag("Player");
        playerHealth = player.GetComponent<PlayerHealth>();
        playerAudio = player.GetComponent<AudioSource>();
        // find global manager
        globalManagerObject = GameObject.FindGameObjectWithTag("globals");
        globalManager = globalManagerObject.GetComponent<GlobalManager>();
        do_second_text = false;
    }


    void OnTriggerEnter(Collider other)
    {
        // destroying is set on the first entry even for blank triggers, so every later enter is
        // ignored.
        if (!destroying && playerHealth.currentHealth > 0 && other.gameObject == player)
        {
            if (countdown_inc != 0 )
            {
                Globals.countdown += countdown_inc;
            }

            if (textObject != null && globalManager != null && textObject.Length > 1)
            {
                globalManager.DoText(textObject, 3.0f, DialogClip);
            }

            if (textObject2 != null)
            {
                do_second_text = true;
                timer = 0;
            }

            destroying = true;
            if ( pickupClip != null )
            {
                playerAudio.clip = pickupClip;
                playerAudio.Play();
            }

            // Both clips use the same source, so when both are set only pickupClip2 is heard.
            if (pickupClip2 != null)
            {
                playerAudio.clip = pickupClip2;
                playerAudio.Play();
            }

            // A group_id of -1 skips group reporting.
            if (group_id != -1)
            { 
                globalManager.ActivateTrigger(group_id);
            }
       
            if (Is_Blank_trigger == false)
            {
                // A deactivated object no longer runs FixedUpdate, so the queued second text only
                // shows when Is_Blank_trigger is true.
                this.gameObject.SetActive(false);
                Destroy(gameObject, 0.1f);
            }

            // Values of 0 or 1 leave the gun alone; a value of 3 sets switch_the_gun_to to 3.
            if (Gives_gun >= 2)
            {
                Globals.switch_the_gun_to = Gives_gun;
            }
        }
    }


    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so timer counts seconds since
        // it was reset on entry.
        timer += Time.deltaTime;

        if (do_second_text && timer > 3.0 && textObject2 != null && globalManager != null && textObject2.Length > 1)
        {
            globalManager.DoText(textObject2, 3.0f, DialogClip2);
            do_second_text = false;

        }
        
       
    }


}
