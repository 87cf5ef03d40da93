/*
 * Shows the shared ammo count in this object's Text label, rewritten every frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class AmmoTextS : MonoBehaviour {



    Text text;

    void Start () {
        text = GetComponent<Text>();
    }
	
	void Update () {
     
        text.text = "AMMO: " + Globals.ammo_count;
    }
}
