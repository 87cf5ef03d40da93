/*
 * A health pickup that spins about its vertical axis. When the living player enters its trigger,
 * it adds 33 health, plays pickupClip on the player's audio source and destroys itself 0.1 seconds
 * later.
 */
using UnityEngine;

public class HealthPack : MonoBehaviour {

	GameObject player;


    public AudioClip pickupClip;
    public float rotate_speed;

    AudioSource playerAudio;

    Rigidbody clipRigidBody;


    Vector3 move_rotation;

    PlayerHealth playerHealth;

    void Start()
    {

        player = GameObject.FindGameObjectWithTag("Player");
        playerHealth = player.GetComponent<PlayerHealth>();
        playerAudio = player.GetComponent<AudioSource>();
        clipRigidBody = GetComponent<Rigidbody>();

    }



	void OnTriggerEnter (Collider other)
	{
		if(playerHealth.currentHealth > 0 && other.gameObject == player)
		{
            playerHealth.GainHealth(33);

                playerAudio.clip = pickupClip;
                playerAudio.Play();
            

			Destroy (gameObject , 0.1f);
		}

	}

    void FixedUpdate()
    {

        move_rotation.Set(0.0f, 1.0f, 0.0f);
        // In FixedUpdate, Time.deltaTime is the fixed step. With rotate_speed 90 and a step of
        // 0.02, each step turns 1.8 degrees.
        move_rotation *= rotate_speed * Time.deltaTime;

        Quaternion deltaRotation = Quaternion.Euler(move_rotation);
        // The turn is applied relative to the current rotation through the Rigidbody.
        clipRigidBody.MoveRotation(transform.rotation * deltaRotation);
    }

}
