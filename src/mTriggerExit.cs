/*
 * Loads the scene at build index quitIndex when the living player enters this trigger; run_once
 * stops later entries from starting the load again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mTriggerExit : MonoBehaviour {

	public int quitIndex;
	
	Rigidbody clipRigidBody;
	GameObject player;
    PlayerHealth playerHealth;
	bool run_once;

	void Start () 
	{
		run_once = false;
		player = GameObject.FindGameObjectWithTag("Player");
    		
		playerHealth = player.GetComponent<PlayerHealth>();
	}
	
	void Update ()
	{}
		
    void OnTriggerEnter (Collider other)
    {
		// If the entering collider is the player...
		if(run_once == false)
		{
			// A dead player entering does nothing and leaves run_once false, so the exit stays
			// usable.
			if (playerHealth.currentHealth > 0 &&other.gameObject == player)
			{
				SceneManager.LoadScene(quitIndex);
				run_once = true;
			}
		}
   	}
}
