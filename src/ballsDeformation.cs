/*
 * Plays a damped squash animation on the child named GameObject after a hard hit, and also runs in
 * the editor. OnCollisionEnter2D stores the collision and tilts the child toward the hit. It also
 * sets the squash strength and length from the impact speed and records the base scale. Update
 * then steps Deformation once per frame until the counter passes maxCounter and the scale is
 * restored.
 */
using UnityEngine;


[ExecuteInEditMode] 
public class ballsDeformation : MonoBehaviour {
	
	int maxCounter = 26;
	private bool coll;
	
	private int counter;
	
	private Collision2D tempCollision;
	
	private float deformation;
	
	private float maxDeformation = 90f;
	
	private float xSc0;
	private float ySc0;
	private float zSc0;
	
	private bool isKinematikCollision = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Deformation();
	}	
		
	/// <summary>
	/// Returns 1 minus a decaying sine. At time 0 it is always 1. With time 0.1 and amplitude 2.1
	/// it gives 1 - 0.2 * sin(1) / 4 ≈ 0.958.
	/// </summary>
	float dampedDeformation(float _ampl, float _time)
	{
        float result;
        float	t = 10.0f;
        _time *= t;
        _ampl /= 10.5f;

        result =1 - _ampl * ((Mathf.Sin(Mathf.Pow(_time, 0.8f))) / (3 + Mathf.Pow(_time, 1.5f)));
        	
		return result;
	}

	void Deformation() {
		if (coll) {
			deformation = dampedDeformation(maxDeformation, counter * 0.1f / (0.3f * maxCounter));
			
			if (isKinematikCollision) {
				transform.FindChild("GameObject").transform.position = transform.position - (1f - deformation) * 45f * new Vector3(tempCollision.contacts[0].normal.x, tempCollision.contacts[0].normal.y);
			}
			else {
				transform.FindChild("GameObject").transform.position = transform.position - (1f - deformation) * 45f * new Vector3(tempCollision.contacts[0].normal.x, 1f);
			}
			
			// Stretching x by 1/deformation while squeezing y by deformation keeps their product
			// unchanged.
			transform.FindChild("GameObject").transform.localScale = new Vector3(xSc0 * (1 / deformation), ySc0 * deformation, zSc0);
			counter++;
			
			
			if (counter > maxCounter) {
				transform.FindChild("GameObject").transform.localScale = new Vector3(xSc0, ySc0, zSc0);
				coll = false;
				counter = 0;
			}
		}
	}
		
	void OnCollisionEnter2D(Collision2D myCollision) {
		Vector2 v = myCollision.relativeVelocity;
		// The !coll check stops a second hit from recording an already deformed scale as the base.
		if (v.magnitude > 50 && !coll) {
			isKinematikCollision = true;
			if (myCollision.gameObject.rigidbody2D) {
				isKinematikCollision = myCollision.gameObject.rigidbody2D.isKinematic;
			}

			tempCollision = myCollision;
			Quaternion q = transform.FindChild("GameObject").transform.rotation;
			Vector3 s = q.eulerAngles;
			float angle = Mathf.Rad2Deg * Mathf.Atan(myCollision.relativeVelocity.normalized.x / myCollision.relativeVelocity.normalized.y);
			Vector3 shift = new Vector3(0,0,angle);
			// Normalizing keeps only the sign of the angle, so shift is one degree either way, or
			// zero.
			shift.Normalize();
			s += shift;
			transform.FindChild("GameObject").transform.Rotate(-s);
			foreach (Transform childTransform in transform.FindChild("GameObject")) {
				childTransform.transform.Rotate(s);
			}
			maxDeformation = Mathf.Pow(tempCollision.relativeVelocity.magnitude, 0.7f) / 10;
			// Example: a speed of 70 at timeScale 1 gives (20 + 10) / 5 = 6 frames.
			maxCounter = Mathf.RoundToInt(Time.timeScale * (20 + tempCollision.relativeVelocity.magnitude / 7) / 5);
			xSc0 = transform.FindChild("GameObject").transform.localScale.x;
			ySc0 = transform.FindChild("GameObject").transform.localScale.y;
			zSc0 = transform.FindChild("GameObject").transform.localScale.z;
			coll = true;
		}
	}
}
