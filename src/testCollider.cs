/*
 * Pins a child collider to its starting local position and tells the parent's ballAsButton whether
 * it rests on a kinematic body. OnCollisionStay2D records contact during a physics step. The next
 * FixedUpdate clears isOnObsticle if no contact was recorded, otherwise it only resets the marker.
 * Any contact keeps the flag as it was, but only kinematic bodies set it true.
 */
using UnityEngine;

public class testCollider : MonoBehaviour {

    int contactSinceStep;
    Vector3 startPos = Vector3.one;
	// Use this for initialization
    void Awake(){
        startPos = transform.localPosition;
    }
	void Start () {
        
	}
    void FixedUpdate(){
        transform.localPosition = startPos;
        if (contactSinceStep == 0){
            transform.parent.GetComponent<ballAsButton>().isOnObsticle = false;
        }else{
            contactSinceStep = 0;
        }
    }
    void OnCollisionStay2D(Collision2D coll){

        if (coll.gameObject.GetComponent<Rigidbody2D>()){
            if (coll.gameObject.rigidbody2D.isKinematic){
                transform.parent.GetComponent<ballAsButton>().isOnObsticle = true;
            }
        }
        contactSinceStep = 1;
    }
}
