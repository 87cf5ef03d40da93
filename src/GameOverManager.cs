/*
 * While the player is dead or the countdown has run out, sets the GameOver animator trigger every
 * frame and counts restartTimer up. After restartDelay seconds it loads scene gameOverIndex. Both
 * branches behave the same. The animator is optional.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverManager : MonoBehaviour
{
    public int gameOverIndex;
    Animator anim;
    float restartTimer;
    public float restartDelay = 5f;


    void Awake ()
    {
	
		anim = GetComponent <Animator> ();
	}

	void Start() {
	}
   
	void Update() {

        if (Globals.player_is_dead)
        {
            if (anim != null)
            {
                anim.SetTrigger("GameOver");
            }


            restartTimer += Time.deltaTime;
            if (restartTimer >= restartDelay)
            {
                SceneManager.LoadScene(gameOverIndex);
            }

        }


        else if (Globals.Timed_out)
        {
            if (anim != null)
            {
                anim.SetTrigger("GameOver");
            }


            restartTimer += Time.deltaTime;
            if (restartTimer >= restartDelay)
            {
                SceneManager.LoadScene(gameOverIndex);
            }
        }

    }
   
}
