using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

	public static int score;
	private Text text;

	void Awake ()
	{
		text = GetComponent <Text> ();
		// The static score is reset to zero each time this component wakes, so reloading the scene
		// starts it again from zero.
		score = 0;
	}


	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		text.text = "Score: " + score;
	}
}
