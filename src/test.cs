using UnityEngine;

public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // Logs the velocity every frame. Needs a Rigidbody2D on this object.
        print(rigidbody2D.velocity);
	}
}
