using UnityEngine;

public class HideCursor : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Hidden but not locked, and it stays hidden in later scenes until something shows it.
        Cursor.visible = false;
    }
	
	// Update is called once per frame
	void Update () {

    }
}
