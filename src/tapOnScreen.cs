/*
 * Turns left mouse clicks into ray hits and spends a limited tap budget changing what was tapped.
 * Update casts a ray from the main camera and hands the hit collider to actionOnTap, which
 * replaces the object by its tag while taps remain. The tagged tap text then shows the count left,
 * or a loss message at zero. OnGUI draws buttons that reload the current scene or load scene 0.
 */
using System;
using UnityEngine;

[System.Serializable]
public class tapOnScreen : MonoBehaviour {

	private RaycastHit hit;
	public int taps = 5;
	
	public GameObject BaseBall;
	public GameObject BounceBall;
	public GameObject Lop1;
	public GameObject Lop2;
	public GameObject Lop3;
	public GameObject Lop4;

	public virtual void Start() {}

	public virtual void OnGUI() {
		// Integer width for a screen scaled to 1024 high: 1536 by 768 gives 2048, so Restart sits
		// at x 1228.8.
		float guiWidth = ((Screen.width * 1024) / Screen.height);
		if (GUI.Button(new Rect((guiWidth * .6f), 10, 80, 70),"Restart")) {
			Application.LoadLevel(Application.loadedLevel);
		}
		
		if (GUI.Button(new Rect((guiWidth * .1f), 10, 80, 70),"Levels")) {
			Application.LoadLevel(0);
		}	
	}
	
	public virtual void Update() {
		
		if (Input.GetMouseButtonDown(0)) {
			Ray forwardRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(forwardRay)) {
				// The first cast only tests for a hit; this one fills hit.
				Physics.Raycast(forwardRay.origin, forwardRay.direction, out hit);
				actionOnTap(hit.collider);
			}	
		}
	}
	
	public virtual void actionOnTap(Collider hitCollider) {
		var startPosition = new Vector3();
		GameObject hitObject = null;
		var startVelocity = new Vector3();
		var startAngularVelocity = new Vector3();
		var startRotation = new Quaternion();
		GameObject newObject = null;
		GameObject tapTextObject;
		
		if (taps > 0) {
			tapTextObject = null;
			
			// Position, velocity, spin and rotation are read before Destroy so the replacement
			// keeps moving like the old ball.
			if (hitCollider.tag == "strongBall") {
				startPosition = hitCollider.gameObject.transform.position;
				hitObject = hitCollider.gameObject;
				startVelocity = hitObject.rigidbody.velocity;
				startAngularVelocity = hitObject.rigidbody.angularVelocity;
				startRotation = hitObject.transform.rotation;
				Destroy(hitCollider.gameObject);
				newObject = (GameObject) Instantiate(BaseBall, startPosition, startRotation);
				newObject.rigidbody.velocity = startVelocity;
				newObject.rigidbody.angularVelocity = startAngularVelocity;
				taps--;
			}
			
			if (hitCollider.tag == "futureBounceBall") {
				startPosition = hitCollider.gameObject.transform.position;
				hitObject = hitCollider.gameObject;
				startVelocity = hitObject.rigidbody.velocity;
				startAngularVelocity = hitObject.rigidbody.angularVelocity;
				startRotation = hitObject.transform.rotation;
				Destroy(hitCollider.gameObject);
				newObject = (GameObject) Instantiate(BounceBall, startPosition, startRotation);
				newObject.rigidbody.velocity = startVelocity;
				newObject.rigidbody.angularVelocity = startAngularVelocity;
				taps--;
				
				print("tap!!!!!");
			}
			
			if (hitCollider.tag == "baseBall") {
				startPosition = hitCollider.gameObject.transform.position;
				// Scale x picks the prefab: 1.2 fails the first two limits and gives Lop3.
				if (hitCollider.gameObject.transform.localScale.x <= 1f) {
					newObject = (GameObject) Instantiate(Lop1); 
				}
				else if (hitCollider.gameObject.transform.localScale.x <= 1.1475409f) {
					newObject = (GameObject) Instantiate(Lop2); 
				}
				else if (hitCollider.gameObject.transform.localScale.x <= 1.4f) {
					newObject = (GameObject) Instantiate(Lop3); 
				}
				else if (hitCollider.gameObject.transform.localScale.x <= 1.75f) {
					newObject = (GameObject) Instantiate(Lop4); 
				}
			
				// Only position carries over; rotation comes from the prefab.
				newObject.transform.position = startPosition;
				
				Destroy(hitCollider.gameObject);
				
				taps--;
			}
		}
		
		// Checked whatever the tap count, so the win pad still reloads after taps run out.
		if (hitCollider.tag == "winPad") {
			Application.LoadLevel(Application.loadedLevel);
		}
		
		
		if (taps > 0) {
			tapTextObject = GameObject.FindWithTag("tapText");
			tapTextObject.guiText.text = "Taps " + taps;
		}
		
		// At zero every later click leaves the loss text showing.
		if (taps == 0) {
			tapTextObject = GameObject.FindWithTag("tapText");
			tapTextObject.guiText.text = "Loser";
		}
	
	}	
}
