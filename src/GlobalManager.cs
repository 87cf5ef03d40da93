/*
 * Runs the level's shared services: the countdown and its label, timed dialog text with an
 * optional voice clip, Cancel and Submit scene jumps, and toggling groups of tagged objects by id.
 * Other scripts call DoText and ActivateTrigger on the object tagged globals. Start caches the
 * tagged objects and sets the countdown, so it must run before any trigger fires.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GlobalManager : MonoBehaviour
{
    GameObject[] triggerobjects;

    AudioSource Globals_AudioSrc;


    public Text DialogtextObject;
    public Text TimetextObject;
    public Text GameOvertextObject;

    LOCAL local;


    public int QuitIndex;
    public int SkipIndex;

    

    public float LevelStartTime;

    public int gLevel_sequence;

    // Dialog and timer stuff
    float timer, display_length = 3.0f;
    bool displaying_dialog;
    bool pressed_escape = false;



    void Start()
    {
        if (gLevel_sequence != 0)
        {
            // Zero leaves Globals.level_sequence as set by an earlier scene.
            Globals.level_sequence = gLevel_sequence;
        }
        // Only active objects are found, so groups must start active. Their LOCAL components
        // switch them to their starting state after 0.1 seconds, which is after this cache is
        // built.
        triggerobjects = GameObject.FindGameObjectsWithTag("HasTrigger");

        if (DialogtextObject != null)
        {
            DialogtextObject.text = " ";
        }

        

        if (TimetextObject != null)
        {
            TimetextObject.text = " ";
        }



        Globals_AudioSrc = GetComponent<AudioSource>();

        // BombTrigger may later replace this value through countdown_inc.
        Globals.countdown = LevelStartTime;
        
    }
    


    // Update is called once per frame
    void Update()
    {

        timer += Time.deltaTime;

        if(Globals.player_is_dead == true )
        {
            if (TimetextObject != null)
            {
                TimetextObject.text = " ";
                if (DialogtextObject != null)
                    DialogtextObject.text = " ";
            }   
        }

		if (TimetextObject != null && Globals.Timed_out == false && Globals.player_is_dead == false)
        {
            // The clock only runs in scenes with a time label, and it stops once the player is
            // dead.
            Globals.countdown -= Time.deltaTime;

            if (Globals.countdown < 0)
            {
                // On expiry the time is clamped to 0 and player_is_dead is also set. That blocks
                // DoText and ActivateTrigger and lets GameOverManager react.
                Globals.countdown = 0;
                Globals.Timed_out = true;
                TimetextObject.text = " ";
                if (DialogtextObject != null)
                    DialogtextObject.text = " ";
                Globals.player_is_dead = true;

                if (GameOvertextObject != null)
                    GameOvertextObject.text = "OUT OF TIME";
            }

            if (Globals.Timed_out == false)
            {
                // Example: a countdown of 125.7 gives 125/60 = 2 and 125%60 = 5, which shows as
                // "2:05".
                TimetextObject.text = string.Format("{0}:{1:00}", (int)Globals.countdown / 60, (int)Globals.countdown % 60);
            }
        }




        // timer is reset only by DoText, so each new dialog restarts its display window.
        if (DialogtextObject != null && displaying_dialog == true && timer > display_length)
        {
                displaying_dialog = false;
                DialogtextObject.text = " ";
        }


        //This is where to hook in quitting etc.
        if (pressed_escape == false)
        {
            if (Input.GetButtonDown("Cancel") == true)
            {
                SceneManager.LoadScene(QuitIndex);
                // The flag keeps Cancel from loading the quit scene again on later frames.
                pressed_escape = true;
            }


        }

        // A SkipIndex of 0 turns skipping off, so scene 0 cannot be the skip target.
        if (SkipIndex != 0)
        {
            if (Input.GetButtonDown("Submit") == true)
            {
                SceneManager.LoadScene(SkipIndex);
                pressed_escape = true;
            }
        }

    }



    // Dialog display
    public void DoText(string text_dialog, float dlength, AudioClip playClip)
    {
        // Dialog requests are ignored once the player is dead or time has run out.
        if (Globals.player_is_dead == false)
        {
            if (DialogtextObject != null)
            {
                DialogtextObject.text = text_dialog;
            }

            timer = 0;
            display_length = dlength;
            displaying_dialog = true;

            if (Globals_AudioSrc != null && playClip != null)
            {
                Globals_AudioSrc.clip = playClip;
                Globals_AudioSrc.Play();
            }

        }
    }



    public void ActivateTrigger(int trigger_id)
    {
        if (Globals.player_is_dead == false)
        {
            if (triggerobjects != null)
            {



                foreach (GameObject obj in triggerobjects)
                {
                    if (obj != null)
                    {
                        local = obj.GetComponent<LOCAL>();

                        // Each call flips every cached object whose LOCAL group_id matches.
                        // Calling the same id twice restores the original state, and -1 never
                        // matches. Example: with id 3, objects in group 3 that are active become
                        // inactive, and the inactive ones become active.
                        if (local != null && local.group_id != -1 && local.group_id == trigger_id)
                        {
                            if (obj.activeSelf == true)
                            {
                                obj.SetActive(false);
                            }
                            else
                            {
                                obj.SetActive(true);

                            }
                        }

                    }
                }
            }
        }
    }

}
