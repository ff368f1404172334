/*
 * Moves a non-static body between its start position and (xFinish, yFinish) and back by setting
 * velocity each physics step. FixedUpdate counts steps, eases them through sin² into a 0..1
 * factor, and sets velocity to reach the lerped target in one step. Nothing moves when the time
 * scale is 0.1 or less.
 */
using UnityEngine;

public class shelfTransition : MonoBehaviour {

    float xStart;
    float yStart;
    public float xFinish = 200f;
    public float yFinish = 200f;
    public bool isStatic;
    Vector3 startPosition;

    public float duration = 3f;
    float time;

    float counter;
	
    void Awake() { 
    }
    /// <summary>
    /// Scans from child index 1, so the first child is never returned; the last match wins.
    /// </summary>
    GameObject isStaticBottom () {
        GameObject staticBall = null;
      
        for (int i = 1; i < transform.childCount; i++) {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.tag == "staticBallBottom") {
              staticBall = child;
            }
        }
        return staticBall;
    }

	void Start () {
        startPosition = transform.position;
        xStart = startPosition.x;
        yStart = startPosition.y;
        if (!isStatic) {
            if (isStaticBottom()) {
                DestroyImmediate(isStaticBottom().gameObject);
            }
        }
	}
	
	// Update is called once per frame
    void Update() {
        if (!isStatic && Time.timeScale > 0.1f) { 
            time = Mathf.Sin(counter* Mathf.PI / (60f * duration * Time.timeScale));
            time = Mathf.Pow(time, 2);
        }
    }

    void FixedUpdate() {
        if (!isStatic && Time.timeScale > 0.1f) {
            counter+=1f;
            float a = 1f;
            a = 0.33f;
            // sin² repeats every 100 × duration × timeScale × 0.33 steps; duration 3 at scale 1
            // gives 99 steps out and back.
            time = Mathf.Sin(counter* Mathf.PI / (100f * duration * Time.timeScale * a));
            time = Mathf.Pow(time, 2);
            Vector2 target = new Vector2(Mathf.Lerp(xStart, xFinish, time), Mathf.Lerp(yStart, yFinish, time));
            Vector2 currPos = new Vector2 (transform.position.x, transform.position.y); 
            rigidbody2D.velocity = (target - currPos) / Time.deltaTime;
        }
    }
}
