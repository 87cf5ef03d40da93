using UnityEngine;

/// <summary>
/// A hanging object on a rope. The first shot cuts the rope and the object falls; later shots change
/// nothing.
/// </summary>
public class eAgent6_Rope : MonoBehaviour
{
    // members

    private Rigidbody objRigidBody;
    private bool once_only;            // the rope can only be cut once

	// Use this for initialization
	void Start ()
	{
        objRigidBody = GetComponent<Rigidbody>();
	}


    // called in PlayerShooting.cs 
    public void Triggerme()
    {
        // This runs only on the first shot; any later call just leaves once_only set to true.
        if (once_only == false)
        {
            // Turning off kinematic mode and turning on gravity hands the object to the physics
            // engine, so it falls.
            objRigidBody.useGravity = true;
            objRigidBody.isKinematic = false;
        }

        once_only = true;
    }
}
