/*
 * Flies a star from its start point to the next free slot in levelSettings.starsPosition, easing
 * along a sine curve counted in FixedUpdate steps. Start claims the slot by reading and then
 * incrementing numberOfCollectedStar, so each star gets its own target. Fifteen steps in, a star
 * with nStars above zero spawns another star at its own start with one fewer remaining, chaining
 * the stars.
 */
using UnityEngine;

public class starsTransition : MonoBehaviour {
	
	public float xStart;
	public float yStart;

	public float xFinish = 200.0f;
	public float yFinish = 200.0f;

	public float duration = 2.5f; //duration of the animation in seconds

	private Vector3 startPosition;

	public int nStars; // number of extra Stars
	private float time;
	private float counter;
	private levelSettings levSet;
	
	void Start () {
		startPosition = transform.position;
		counter = 0;
		//starting explosion
		Object particu = Resources.Load("otherPrefabs/miniStars" , typeof(GameObject)) ;
		GameObject particuT = Instantiate(particu , transform.position, Quaternion.identity) as GameObject;				
		particuT.transform.parent = transform;
		
		transform.particleSystem.Emit(1);

		levSet = GameObject.Find("LevelSettings").GetComponent<levelSettings>();
		Vector3 pos = levSet.starsPosition[levSet.numberOfCollectedStar];
		xFinish = pos.x;
		yFinish = pos.y;
		levSet.numberOfCollectedStar++;

	}

	void FixedUpdate () {
		counter++;

		if(counter < 30*duration) {
			// With duration 2.5, motion runs while counter is below 75; sin(counter*PI/150)^4
			// climbs from 0 to 1 at step 75, so the star lands exactly on the target.
			time = Mathf.Sin(counter*Mathf.PI/(60*duration));
			time = Mathf.Pow(time,4);

			transform.position = new Vector3(Mathf.Lerp(xStart,xFinish,time),Mathf.Lerp(yStart,yFinish,time), -200);
		}
		else if(counter > 45*duration) {
			transform.particleSystem.Pause(false);
		}
		else if(counter > 40*duration) {
			transform.GetChild(0).particleSystem.Stop();
		}

		// For duration 2.5 this fires at step 71, just before motion ends.
		if(counter == 30*duration -4) {
			print ("explo");
			//final explosion
			GameObject particuT = Instantiate(Resources.Load("otherPrefabs/StarExlosion" , typeof(GameObject)), transform.position, Quaternion.identity) as GameObject;
		}
		if(counter == 15.0f && nStars > 0) {
			//generates the next star
			GameObject starTemp = Instantiate(Resources.Load("otherPrefabs/Star" , typeof(GameObject)), gameObject.transform.position, Quaternion.identity) as GameObject;
			starTemp.transform.position = startPosition;
			starTemp.GetComponent<starsTransition>().xStart = startPosition.x;
			starTemp.GetComponent<starsTransition>().yStart = startPosition.y;
			starTemp.GetComponent<starsTransition>().nStars = nStars -1;
		}
	}
}
