using UnityEngine;

/// <summary>
/// Marks an object as a group member toggled by GlobalManager.ActivateTrigger.
/// </summary>
public class LOCAL : MonoBehaviour {
    public bool IsActive;
    public int group_id;
    public int type;
	public string decaltype;

    // Seconds to wait before activating if IsActive is false
    float timer;

	bool ran = false;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;

        // if an object voew IsActive = false, we need this so the object gets Deactivated until
        // we need it to be activated

        if (group_id != -1 && timer > 0.1f && ran == false)
        {
                  // Applied once, 0.1 s in, after GlobalManager has collected the object. Objects
                  // with group_id -1 keep their scene state.
                  gameObject.SetActive(IsActive);

            ran = true;
        }

    }
}
