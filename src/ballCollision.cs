/*
 * Handles the ball's collisions and triggers. It counts non-border contacts per physics step and
 * plays fall sounds by impact speed. It sends spike hits to the level object's mainClass and the
 * wait screen, removes presents, and passes spring platform triggers to the platform's script.
 */
using UnityEngine;


public class ballCollision : MonoBehaviour {
	public enum collideWith {
		nothing, spike, present
	}
	
	public int nColl;
	
	public collideWith anotherBody;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate () {
		// Reset before each physics step, so that after that step's OnCollisionStay2D calls, nColl
		// holds only the step's contacts with anything other than the two borders.
		nColl = 0;
	}
	
	void OnCollisionStay2D(Collision2D collision) {
		ContactPoint2D[] contacts = collision.contacts;
		foreach (ContactPoint2D contact in contacts) {
			if (contact.collider.name != "BorderLeft" && contact.collider.name != "BorderRight") {
				nColl++;
			}
		} 
	}
	
	void OnCollisionEnter2D(Collision2D collision) {
		// A relative speed above 60 plays the big fall sound. From 45 to 60, for example 50, it
		// plays the small one. Slower hits make no sound.
		if (collision.relativeVelocity.magnitude > 60) {
			GameObject.Find("PrefabLevel").GetComponent<mainClass>().playFall();
		}
		else if (collision.relativeVelocity.magnitude > 45) {
			GameObject.Find("PrefabLevel").GetComponent<mainClass>().playFallSmall();
		}
		if (collision.gameObject.tag == "spike") {
			anotherBody = collideWith.spike;
			if (gameObject.tag == "baseBall") {
				GameObject.Find("PrefabLevel").GetComponent<mainClass>().ballLop(gameObject);
			}
            // isLose guards the loss sequence, so only the player's first spike contact runs it
            // and opens the wait screen with a 0.5 second delay.
            if (gameObject.tag == "pers" && !GameObject.Find("PrefabLevel").GetComponent<mainClass>().isLose)
            {
                GameObject.Find("PrefabLevel").GetComponent<mainClass>().ballLop(gameObject);
                GameObject.Find("PrefabLevel").GetComponent<mainClass>().isLose = true;
                GameObject.FindGameObjectWithTag("waitScreen").GetComponent<waitScreen>().AppearWithDelay(Application.loadedLevel, 0.5f);
                    if (gameObject.name == "PersRed")
                    {
                        Score.Instance.laugh_low.Play().Delay(0.2f);
                        Score.Instance.ouch_high_1.Play();
                    }
                    else
                    {
                        Score.Instance.ouch_low_2.Play();
                        Score.Instance.laugh_high_1.Play().Delay(0.4f);
                    }
            }
            if (gameObject.tag == "futureBounceBall")
            {
                GameObject.Find("PrefabLevel").GetComponent<mainClass>().futureImpulseTransform(gameObject);
                // Retagging makes the impulse transform run only once for each ball.
                gameObject.tag = "baseBall";
            }
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "present") 
            {
            anotherBody = collideWith.present;
			Destroy(other.gameObject);
            
        }
        if (other.gameObject.tag == "springPlatformTriger") 
            {
                other.transform.parent.gameObject.GetComponent<springPlatformScript>().Jump(gameObject);
        }
	}
}
