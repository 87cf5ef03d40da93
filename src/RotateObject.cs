/*
 * Turns this object's Rigidbody about its own up axis by rotate_speed degrees per second, one step
 * per physics update.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
	Vector3 move_rotation;
	public float rotate_speed;
	
	Rigidbody clipRigidBody;
	
	void Start () 
	{
		clipRigidBody = GetComponent<Rigidbody>();
	}
	
	void FixedUpdate ()
	{
		move_rotation.Set (0.0f, 1.0f, 0.0f);
		move_rotation *= rotate_speed * Time.deltaTime;
		
		Quaternion turn = Quaternion.Euler (move_rotation);
		clipRigidBody.MoveRotation (transform.rotation * turn);
	}
}
