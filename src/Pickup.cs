/*
 * Ammo pickup that spins each physics step and, when the living player enters its trigger, adds 11
 * to Globals.ammo_count, plays pickupClip on the player's AudioSource and destroys itself 0.1 s
 * later.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {

	GameObject player;
	
	public AudioClip pickupClip;
	public float rotate_speed;
	
	AudioSource playerAudio;
	
	Rigidbody clipRigidBody;
	
	Vector3 move_rotation;
    PlayerHealth playerHealth;
	
	void Start () 
	{
		player = GameObject.FindGameObjectWithTag("Player");
    		
		playerHealth = player.GetComponent<PlayerHealth>();
		playerAudio = player.GetComponent<AudioSource>();
		clipRigidBody = GetComponent<Rigidbody>();
	}
	
    void OnTriggerEnter (Collider other)
    {
		// If the entering collider is the player...
		if (playerHealth.currentHealth > 0 && other.gameObject == player)
		{
			Globals.ammo_count += 11;

			playerAudio.clip = pickupClip;
			playerAudio.Play ();
			// The sound runs on the player's source, so destroying this object shortly after does
			// not cut it off.
			Destroy (gameObject, 0.1f);
		}
   	}
   
  	void FixedUpdate ()
	{
		move_rotation.Set (0.0f, 1.0f, 0.0f);
		move_rotation *= rotate_speed * Time.deltaTime;
		
		Quaternion turn = Quaternion.Euler (move_rotation);
		clipRigidBody.MoveRotation (transform.rotation * turn);
	}
}
