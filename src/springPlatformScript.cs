/*
 * Squashes a spring platform and launches the body that lands on it. Jump records the body, sets
 * its vertical speed to -30 and starts Update's first phase. In that phase time rises 6 per frame,
 * and the y-scale drops to 0.55 at time 54. There the step reverses and doubles, the launch
 * impulse is applied, and the platform springs back. A shallower second dip then plays before Jump
 * is accepted again.
 */
using UnityEngine;

public class springPlatformScript : MonoBehaviour {
    float incr =6;
    float incr0 = 6;
    float incr1 = 6;
    float incr10 = 6;
    float time;
    float time1;
    bool isJump;
    bool isFinishingJumping;
    GameObject gameObj;
	// Use this for initialization
	void Start () {

	}
	
    public void Jump(GameObject go){
        if (!isJump){
            isJump = true;
            gameObj = go;
            // Subtracting (vy + 30) leaves the vertical speed at exactly -30 and keeps the
            // horizontal speed.
            go.rigidbody2D.velocity = go.rigidbody2D.velocity - new Vector2(0, go.rigidbody2D.velocity.y + 30);
        }
    }
	// Update is called once per frame
	void Update () {
	    if(isJump){
            if (time >= 50){
                // The rebound runs at -12 per frame: 54, 42, 30, 18, 6, -6, which ends the phase.
                incr = -incr*2;
                Vector3 v3 = transform.parent.transform.localRotation.eulerAngles;
                float jumpForce = -360;
                if (gameObj != null){
                    // Adds 360 along the parent's rotated up axis; at 0 degrees that is (0, 360),
                    // at 90 degrees (-360, 0). It fires once because gameObj is cleared.
                    gameObj.rigidbody2D.velocity = gameObj.rigidbody2D.velocity - new Vector2(-jumpForce * Mathf.Sin(v3.z * Mathf.PI / 180), jumpForce * Mathf.Cos(v3.z * Mathf.PI / 180));
                    Score.Instance.jumpSound.PlayClone();
                    gameObj = null;
                }
            }
            time = time + incr;
            transform.localScale = new Vector3(1, 1 - time/120, 1);
            if (time <= 0){
                incr = incr0;
                time = 0;
                transform.localScale = new Vector3(1, 1, 1);
                isFinishingJumping = true;
            }
        }
        if(isFinishingJumping){
            if (time1 >= 50){
                incr1 = -incr1;
            }
            time1 = time1 + incr1;
            // The second dip reaches 54/400, about 13.5 percent squash, before rising back to full
            // scale.
            transform.localScale = new Vector3(1, 1 - (time1) / 400, 1);
            if (time1 <= 0){
                incr1 = incr10;
                isFinishingJumping = false;
                isJump = false;
                time1 = 0;
                time = 0;
                transform.localScale = new Vector3(1, 1, 1);
            }
        }
	}
}
