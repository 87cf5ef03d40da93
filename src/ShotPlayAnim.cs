using UnityEngine;

public class ShotPlayAnim : MonoBehaviour
{
    // strings that play on each time it's shot
    public AudioClip shotClip;
    public string Dialogtext;
    public AudioClip DialogClip;
    
    // members

    private float timer;
    private bool active;
    private Animator anim;
    private AudioSource shotAudio;
    public bool invisible_when_shot;
    private GameObject globalManagerObject;
    private GlobalManager globalManager;
    private MeshRenderer myMesh;
    private Rigidbody objRigidBody;
    private Collider collision;
    private CapsuleCollider capCollide;

    private ParticleSystem particlesObj;
    private LOCAL localComponent;

    private float anim_length;
    private float capColliderheight;
    private bool once_only;            // something that can't handle multiple shots at once
    private bool ResetHeight;          // when the close flower stops shooting, his height resets a bit

    private int type;                 // keeps track of the type of the animation that was called
    
	// Use this for initialization
	void Start ()
	{
	    
	    anim = GetComponent<Animator>();

        // find global manager
        globalManagerObject = GameObject.FindGameObjectWithTag("globals");
        globalManager = globalManagerObject.GetComponent<GlobalManager>();

        myMesh = GetComponentInChildren<MeshRenderer>();
	    shotAudio = GetComponent<AudioSource>();
	    collision = GetComponent<Collider>();
        capCollide = GetComponent<CapsuleCollider>();
	    
        // Every optional component may be absent, so each use further down is guarded by a null
        // check.
        particlesObj = GetComponent<ParticleSystem>();
        objRigidBody = GetComponent<Rigidbody>();

        localComponent = GetComponent<LOCAL>();

        // The full collider height is stored once so the shot animation can halve it and Update
        // can restore it afterwards.
        if (capCollide != null)
	    {
	        capColliderheight = capCollide.height;
	    }
	}
	
	// Update is called once per frame
	void Update ()
	{
	    timer += Time.deltaTime;

        // set bool to say the animation has finished
	    if (active && timer > anim_length)
	    {
	        if (anim != null)
	        {
	            anim.SetBool("SHOT", false);
	        }

	        active = false;

	        // change height of collider
	        if (type == 0 && capCollide != null)
	        {
                capCollide.height = capColliderheight;
	        }
	    }
	}


    // called in PlayerShooting.cs 
    public void TriggerShotAnim()
    {
        type = 0;

        if (anim != null)
        {
            anim.SetBool("SHOT", true);
        }
        anim_length = 2.0f;
        active = true;

        if (invisible_when_shot && myMesh != null)
        {
            myMesh.enabled = false;
        }

        timer = 0.0f;

        // change height of collider
        if (capCollide != null)
        {
            // Halving uses the stored height rather than the current one, so repeated shots never
            // shrink the collider below half; a height of 2.0 becomes 1.0 every time.
            capCollide.height = capColliderheight / 2.0f;
        }
        // shoot some particles
        if (particlesObj != null)
        {
            particlesObj.Play();
        }
        
        if (shotAudio != null && shotClip != null)
        {
            shotAudio.clip = shotClip;
            shotAudio.Play();
        }

        // make the text
        if (Dialogtext != null && Dialogtext.Length > 1)
        {
            globalManager.DoText(Dialogtext, 3.0f, DialogClip);
        }

    }


    // called in PlayerShooting.cs 
    public void TriggerShotBreakableAnim()
    {
        type = 1;

        // This runs only on the first shot; any later call just leaves once_only set to true.
        if (once_only == false)
        {
            if (invisible_when_shot && myMesh != null)
            {
                myMesh.enabled = false;
            }

            // This assumes a Collider is present when there is no Rigidbody, and collision is used
            // without a null check.
            if (objRigidBody == null)
            {
                // turn off collider if there's no rigidbody (it's handled by the anim so it won't break the game to for instance have a ball stuck up high but invisible). The ball needs the colider to still be around and moving until it hits the floor.
                collision.enabled = false;
            }
            else
            {
                // if the object has a rigidbody , we can just look at that
                objRigidBody.useGravity = true;
                // Turning off kinematic mode and turning on gravity hands the object to the
                // physics engine, so it falls.
                objRigidBody.isKinematic = false;
            }

            if (anim != null)
            {
                anim.SetBool("SHOT", true);
            }
            anim_length = 2.0f;
            active = true;

            timer = 0.0f;

            // shoot some particles
            if (particlesObj != null)
            {
                particlesObj.Play();
            }

            if (shotAudio != null && shotClip != null)
            {
                shotAudio.clip = shotClip;
                shotAudio.Play();
            }

            // make the text
            if (Dialogtext != null && Dialogtext.Length > 1)
            {
                globalManager.DoText(Dialogtext, 3.0f, DialogClip);
            }
        }

        once_only = true;
    }



    // called in PlayerShooting.cs  for the sword stance one
    // this one is a bit different because it keeps being restarted
    public void TriggerShotAnimLoop()
    {
        type = 2;

        if (anim != null)
        {
            anim.SetBool("SHOT", true);
        }

        // The very short length means the shot state lasts only while the calls keep coming.
        anim_length = 0.1f;
        active = true;

        timer = 0.0f;


        // shoot some particles
        if (particlesObj != null)
        {
            particlesObj.Play();
        }

        if (shotAudio != null && shotClip != null)
        {
            shotAudio.clip = shotClip;
            shotAudio.Play();
        }

        // make the text
        if (Dialogtext != null && Dialogtext.Length > 1)
        {
            globalManager.DoText(Dialogtext, 3.0f, DialogClip);
        }

    }



}
