/*
 * Tutorial overlay that blocks game taps while it exists and closes on click. Update maps the x
 * positions of the "blue" and "green" children linearly onto sprite frame ranges, so their
 * animation frame follows their movement. Update sets Score.Instance.isTap to false every frame,
 * and OnDestroy sets it back to true.
 */
using UnityEngine;

public class tutor : MonoBehaviour {
    int blueStart = 4;
    int blueEnd = 24;
    int blueCurr;
    float bluexStart = 92;
    float bluexFinish = 19.5f;
    int greenStart = 72;
    int greenEnd = 52;
    int greenCurr;
    float greenxStart = -135;
    float greenxFinish = -32;
    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        if(transform.FindChild("blue")){

            // Blue x runs from 92 to 19.5 over frames 4 to 24; at x 55.75, halfway, the frame is 4
            // + 0.5*20 = 14. Green runs from x -135 to -32 over frames 72 down to 52.
            blueCurr = Mathf.RoundToInt(blueStart + (transform.FindChild("blue").transform.localPosition.x - bluexStart) * (blueEnd - blueStart) / (bluexFinish - bluexStart));
            greenCurr = Mathf.RoundToInt(greenStart + (transform.FindChild("green").transform.localPosition.x - greenxStart) * (greenEnd - greenStart) / (greenxFinish - greenxStart));
            transform.FindChild("blue").GetComponent<OTSprite>().frameIndex = blueCurr;
            transform.FindChild("green").GetComponent<OTSprite>().frameIndex = greenCurr;
        }
        Score.Instance.isTap = false;
	}
    private void OnDestroy(){
        Score.Instance.isTap = true;
    }
    void OnMouseUp(){
        Destroy(gameObject);
    }
}
