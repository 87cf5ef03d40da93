/*
 * Plays a fixed dialog cutscene. Five lines appear in textObject in turn, each with an optional
 * voice clip played on the AudioSource of the object tagged globals. The view switches between
 * CAM1 and CAM2, and CAM3 is always off. The step waits are 1, 3.5, 4, 4 and 3.5 seconds, then 5
 * more before scene quitIndex loads, about 21 seconds in total.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class whCutscene : MonoBehaviour {

	public GameObject agent7;

	public GameObject boss;

	public GameObject CAM1;

	public GameObject CAM2;

	public GameObject CAM3;

    public GameObject GlobalManager;

	public AudioClip Dialog1;
    public AudioClip Dialog2;
    public AudioClip Dialog3;
    public AudioClip Dialog4;
    public AudioClip Dialog5;

    public Text textObject;

	public int quitIndex;


	private AudioSource Global_AudioSrc;

    Animator agent7_anim, boss_anim;

    float timer;
    
    
    /// <summary>
    /// Index of the next step; each step runs once and advances it.
    /// </summary>
    private int sequence;

    void Start() {
        sequence = 0;
        // Replaces the inspector value with the object found by tag. If none is found, the clips
        // do not play.
        GlobalManager = GameObject.FindGameObjectWithTag("globals");
        if (GlobalManager != null)
        {
            Global_AudioSrc = GlobalManager.GetComponent<AudioSource>();
        }
        if (agent7 != null)
            agent7_anim = agent7.GetComponent<Animator>();
        if (boss != null)
            boss_anim = boss.GetComponent<Animator>();

        // textObject and the three cameras have no null checks, so they must be assigned.
        textObject.text = " ";
	}



	void Update() {

        timer += Time.deltaTime;
        // The steps use separate ifs, not else-ifs. Each one resets timer to 0, so the next step's
        // wait cannot already be met in the same frame.
        if (sequence == 0 && timer > 1f)
        {
            CAM1.SetActive(false);
            CAM2.SetActive(true);
            CAM3.SetActive(false);
            textObject.text = "7: Doing a spot of redecorating Sir?";
            timer = 0;
            if (Global_AudioSrc != null && Dialog1 != null)
            {
                // Replacing the clip cuts off whatever that source was playing.
                Global_AudioSrc.clip = Dialog1;
                Global_AudioSrc.Play();
            }
            sequence++;
        }
        if (sequence == 1 && timer > 3.5f)
        {
            CAM1.SetActive(true);
            CAM2.SetActive(false);
            CAM3.SetActive(false);
            textObject.text = "Mother: My paintings have a nasty habit of attracting bulletholes..";
            timer = 0;
            if (Global_AudioSrc != null && Dialog2 != null)
            {
                Global_AudioSrc.clip = Dialog2;
                Global_AudioSrc.Play();
            }
            sequence++;
        }
        if (sequence == 2 && timer > 4f)
        {
            CAM1.SetActive(true);
            CAM2.SetActive(false);
            CAM3.SetActive(false);
            textObject.text = "Mother: I don't suppose you'd know anything about that?";
            timer = 0;
            if (Global_AudioSrc != null && Dialog3 != null)
            {
                Global_AudioSrc.clip = Dialog3;
                Global_AudioSrc.Play();
            }
            sequence++;
        }
        if (sequence == 3 && timer > 4f)
        {
            CAM1.SetActive(false);
            CAM2.SetActive(true);
            CAM3.SetActive(false);
            textObject.text = "7: I wouldn't know Sir.. Moths perhaps.";
            timer = 0;
            // agent7 plays animation state 1 during this line; step 4 sets it back to 0.
            if (agent7_anim != null)
                agent7_anim.SetInteger("ANIM", 1);
            if (Global_AudioSrc != null && Dialog4 != null)
            {
                Global_AudioSrc.clip = Dialog4;
                Global_AudioSrc.Play();
            }
            sequence++;
        }
        if (sequence == 4 && timer > 3.5f)
        {
            CAM1.SetActive(true);
            CAM2.SetActive(false);
            CAM3.SetActive(false);
            textObject.text = "Mother: Whatever the case 7, this nuclear malarkey is serious business.";
            timer = 0;
            if (agent7_anim != null)
                agent7_anim.SetInteger("ANIM", 0);
            if (Global_AudioSrc != null && Dialog5 != null)
            {
                Global_AudioSrc.clip = Dialog5;
                Global_AudioSrc.Play();
            }
            sequence++;

        }



        // sequence is not advanced here, so this check repeats each frame until the scene changes.
        if (sequence == 5 && timer > 5f)
        {
            SceneManager.LoadScene (quitIndex);
        }
	}
}
