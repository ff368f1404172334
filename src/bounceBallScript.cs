/*
 * Bounces the player away when it touches this ball, and makes the ball expand when it hits a
 * spike.
 */
using UnityEngine;


public class bounceBallScript : MonoBehaviour {
	GameObject myColl; 
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnCollisionEnter2D(Collision2D myCollision) {
		if (myCollision.gameObject.tag == "pers") {
			int nRandomSound = UnityEngine.Random.Range(1,3);
            if (myCollision.gameObject.name.Contains("Blue"))
            {
                Score.Instance.jump_low.Play();
            }
            else
            {
                Score.Instance.jump_high_1.Play();
            }
			float offsetY = 1f;
			offsetY = 1.05f;
			// Sets a fixed speed of 260 * 1.05 = 273 along the reversed first contact normal,
			// whatever the incoming speed.
			myCollision.gameObject.rigidbody2D.velocity = -260f*offsetY*myCollision.contacts[0].normal;
			myCollision.gameObject.rigidbody2D.angularVelocity = 0f;
			
			myColl = myCollision.gameObject;
			
			// Angular velocity is cleared again 0.15 seconds later. StopRotation first checks that
			// the player and its body still exist.
			Invoke("StopRotation", 0.15f);
		}
		 if (myCollision.gameObject.tag == "spike") {
			gameObject.GetComponent<sizeOfBall>().Expand(0.12f);
		}
	}
	
	void StopRotation() {
		if (myColl) {
			if (myColl.rigidbody2D) {
				myColl.rigidbody2D.angularVelocity = 0f;
			}
		}
	}
}
