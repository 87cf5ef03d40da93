/*
 * Destroys its own GameObject once more than DestroyAftersecs seconds pass; a value of zero or
 * less never destroys.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {

    public float DestroyAftersecs;

    float timer;

    void Start() {
		
	}
	
	
	void Update () {

        timer += Time.deltaTime;

        if (timer > DestroyAftersecs && DestroyAftersecs > 0 )
        {
         Destroy(gameObject, 0);
        }
    }
}
