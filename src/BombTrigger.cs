/*
 * A zone the player charges by standing in it: while the living player is inside, progress rises
 * each frame and is shown through GlobalManager.DoText. At 100% it fires up to three trigger ids,
 * shows finish text, plays clips, marks a global objective, and can swap the backing music and set
 * the countdown. Then it disables itself. The first entry also fires group_id once. Start needs
 * objects tagged Player and globals; the object tagged music is optional.
 */
using UnityEngine;

public class BombTrigger : MonoBehaviour {

    public int group_id;

    public int target_id;
    public int target2_id;
    public int target3_id;

	GameObject player;


   
    public AudioClip pickupClip;

    // New Clip to play ONLY the first time this is activated
    public AudioClip firstActivatedClip;

    GameObject MusicPlayer;
    public AudioClip MusicChangeClip;

    public AudioClip DialogClip;


    AudioSource playerAudio, musicsource, myAudioSource;

    Rigidbody clipRigidBody;

    Vector3 move_rotation;

    PlayerHealth playerHealth;
    bool IsInRange, firstTime, finished;
    /// <summary>
    /// Progress in hundredths of a percent. It is never reset on exit, so leaving the zone only
    /// pauses charging.
    /// </summary>
    int bomb_time;

    GameObject globalManagerObject;
    GlobalManager globalManager;
    public string textObject;
    public string textFinish;

    // Connecting to global game score;
    public int global_objective_id;

    // New countdown value set once the bomb is finished
    public float countdown_inc;

    void Start()
    {
        firstTime = true;
        IsInRange = false;
        MusicPlayer = GameObject.FindGameObjectWithTag("music");

        if (MusicPlayer != null)
        {
            musicsource = MusicPlayer.GetComponent<AudioSource>();
        }

        myAudioSource = GetComponent<AudioSource>();
        player = GameObject.FindGameObjectWithTag("Player");
        playerHealth = player.GetComponent<PlayerHealth>();
        playerAudio = player.GetComponent<AudioSource>();









        globalManagerObject = GameObject.FindGameObjectWithTag("globals");
        globalManager = globalManagerObject.GetComponent<GlobalManager>();



    }



	void OnTriggerEnter (Collider other)
	{
		// Only the player's own collider counts, and only while it has health left.
		if(playerHealth.currentHealth > 0 && other.gameObject == player)
		{
            if (myAudioSource != null)
                myAudioSource.Play();

            IsInRange = true;

            // A group_id of -1 means there is no first-entry trigger.
            if( firstTime == true && group_id != -1) 
            {
                globalManager.ActivateTrigger (group_id);
                firstTime = false;

                if (firstActivatedClip != null)
                {
                    playerAudio.clip = firstActivatedClip;
                    playerAudio.Play();
                }
                
            }

		}

	}

    void OnTriggerExit (Collider other)
	{
		if(playerHealth.currentHealth > 0 && other.gameObject == player)
		{
            if (myAudioSource != null)
                myAudioSource.Stop();

            IsInRange = false;

            

        }

	}
  
        void Update()
	{
		if(IsInRange == true && finished == false) 
		{
            // The step is per frame, not per second. Reaching 10000 takes 1112 frames, about 18.5
            // seconds at 60 frames per second.
            bomb_time += 9;

            if (textObject != null && textObject.Length > 1 )
                globalManager.DoText(textObject + bomb_time / 100 + "%)", 0.1f, DialogClip);

            // 9999/100 is 99, so completion needs bomb_time of at least 10000.
            if (bomb_time/100 >= 100)
            {
               if(target_id != -1)
                {
                    globalManager.ActivateTrigger(target_id);
                }
                if (target2_id != -1)
                {
                    globalManager.ActivateTrigger(target2_id);
                }
                if (target3_id != -1)
                {
                    globalManager.ActivateTrigger(target3_id);
                }


                // The finish text is shown only when textObject is set, even if textFinish has
                // content.
                if (textObject != null && textObject.Length > 1)
                    globalManager.DoText(textFinish, 3f, DialogClip);


                if (pickupClip != null)
                {
                    playerAudio.clip = pickupClip;
                    playerAudio.Play();
                }


                // global_objective has ten slots, so global_objective_id must be 0 to 9.
                Globals.global_objective[global_objective_id]  = 1;

                // Change the Backing music here
                if (musicsource != null && MusicChangeClip != null)
                {
                    musicsource.Stop();
                    musicsource.clip = MusicChangeClip;
                    musicsource.Play();
                    if (myAudioSource != null)
                    {
                        myAudioSource.Stop();
                        
                    }
                }

                if (countdown_inc != 0)
                {
                    // Replaces the remaining time rather than adding to it. Zero leaves the
                    // countdown as it is.
                    Globals.countdown = countdown_inc;
                }

                // Both the flag and the deactivation stop the completion block from running again.
                finished = true;
                gameObject.SetActive(false);

            }

        }


	}
}
