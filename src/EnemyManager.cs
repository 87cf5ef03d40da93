using System;
using UnityEngine;


/// <summary>
/// Spawns the enemy prefab at random spawn points every spawnTime seconds. When spawncount is
/// reached, it fires its target and group triggers, text and sound once.
/// </summary>
public class EnemyManager : MonoBehaviour
{ 

    // The group_id is used when Activating other items in the game
    // Group_id activates other items
    public int group_id;


    // Target_id is the normal id activated by the Globalmanager
    public int target_id;


    public PlayerHealth playerHealth;       		// Reference to the player's heatlh.
    public GameObject enemy;                		// The enemy prefab to be spawned.
    public float spawnTime;                 		// How long between each spawn.
    public Transform[] spawnPoints;         		// An array of the spawn points this enemy can spawn from.
    public int spawncount;                  			// How many enemies are spawned
                                                    // if spawncount = -1, spawning will never end



    // Text to be displayed when the enemies are all spawned
    public string textObject;

    public AudioClip DialogClip;

    // Audiosource to be played when the enemies are all spawned
    // Like a siren or something, drop in the prefab to get this to work.
    AudioSource audioSrc;

    int Spawned;
    float timer;
    bool spawning_finished;
    GameObject globalManagerObject;
    GlobalManager globalManager;


    void Start ()
    {
        audioSrc = GetComponent<AudioSource>();

        spawning_finished = false;
        globalManagerObject = GameObject.FindGameObjectWithTag("globals");
        globalManager = globalManagerObject.GetComponent<GlobalManager>();
    }

    /// <summary>
    /// spawnPoints must not be empty; Range excludes the upper bound, so the index stays valid.
    /// </summary>
    void Spawn ()
    {
        // Find a random index between zero and one less than the number of spawn points.
        
        int spawnPointIndex = UnityEngine.Random.Range (0, spawnPoints.Length);

        // While the player is dead, the tick is skipped and Spawned doesn't grow.
        if(playerHealth.currentHealth <= 0)
         {
            return;
        }

        // spawncount -1 spawns forever and never reaches the finishing block.
        if (Spawned < spawncount || spawncount == -1)
        {
            Instantiate(enemy, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
        }
        Spawned++;

        // Example: spawncount 5 and spawnTime 2 finish about 10 s after the spawner starts
        // updating.
        if (Spawned == spawncount && spawncount != -1)
        {

            if (target_id != -1)
            {
                globalManager.ActivateTrigger(target_id);
            }

            if (group_id != -1 )
                globalManager.ActivateTrigger(group_id);

            if (textObject != null && textObject.Length > 1)
                globalManager.DoText(textObject, 3f, DialogClip);


            // Needs an AudioSource on this object; it plays only if a clip is assigned.
            if (audioSrc.clip != null)
            {
                audioSrc.Play();
            }

            spawning_finished = true;

        }
    }


    void Update () {

        timer += Time.deltaTime;

        // If the game object has not been deactivated I.E it's not at the start of the game (set by globalmanager)
        // And if we have not finished spawning and wevw waited the delay time spawn
        if (gameObject.activeSelf == true && spawning_finished == false && timer > spawnTime)
        {
            Spawn();
            timer = 0;
        }
    }
}
