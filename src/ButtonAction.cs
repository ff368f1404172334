/*
 * Turns mouse presses on sprite buttons into visual feedback and messages. Each frame it raycasts
 * from the cursor. On a visible object with buttonScript it plays a press sound, shows the "_on"
 * frame while the button is held and sends OnStay, OnTap and OnReleseFirst or OnReleseSecond. It
 * then clears the hover flag on the object hit before.
 */
using UnityEngine;

public class ButtonAction : MonoBehaviour 
{
	private RaycastHit hit;
	private GameObject go;
	private GameObject goLast;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		bool mouseIsOver = false;
		GameObject smallPopup = GameObject.FindGameObjectWithTag("smallPopup");
		if (smallPopup != null) return;
		if (Time.timeScale == 0) return;
		Ray ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray2.origin, ray2.direction, out hit) && Score.Instance.isTap)
		{
			go = hit.collider.gameObject;
			if(go.GetComponent<buttonScript>() && go.GetComponent<OTSprite>().alpha > 0)
			{
				if(Input.GetMouseButtonDown(0))
				{	
					Score.Instance.btnPush.PlayClone();
					go.GetComponent<buttonScript>().cursorIsOnTheButton = true;
				}
				if(Input.GetMouseButton(0))
				{
					go.GetComponent<OTSprite>().frameName = go.GetComponent<buttonScript>().frameName + "_on";
					go.GetComponent<buttonScript>().cursorIsOnTheButton = true;
					go.SendMessage("OnStay", SendMessageOptions.DontRequireReceiver);
				}
				// On the press frame this runs after the held branch, so its frame replaces "_on",
				// which appears only on later held frames.
				if(Input.GetMouseButtonDown(0))
				{
					go.SendMessage("OnTap", SendMessageOptions.DontRequireReceiver);
					
					// With base X and secondStateFrameIndex not -1, presses alternate between
					// X_second and X, because prevFrame records the last one shown; -1 always
					// shows X.
					if(go.GetComponent<buttonScript>().secondStateFrameIndex == -1 || go.GetComponent<buttonScript>().prevFrame == go.GetComponent<buttonScript>().frameName + "_second")
					{
						go.GetComponent<OTSprite>().frameName = go.GetComponent<buttonScript>().frameName;
						go.GetComponent<buttonScript>().prevFrame = go.GetComponent<buttonScript>().frameName;
						go.GetComponent<buttonScript>().cursorIsOnTheButton = true;
						go.SendMessage("OnReleseFirst", SendMessageOptions.DontRequireReceiver);
						
					}
					else
					{
						go.GetComponent<OTSprite>().frameName = go.GetComponent<buttonScript>().frameName + "_second";
						go.GetComponent<buttonScript>().prevFrame = go.GetComponent<buttonScript>().frameName + "_second";
						go.GetComponent<buttonScript>().cursorIsOnTheButton = true;
						go.SendMessage("OnReleseSecond", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
		
		// When nothing or another object is hit, the previous button loses cursorIsOnTheButton.
		if(go==null || go!=goLast){
			if(goLast!=null){
				if(goLast.GetComponent<buttonScript>()){
					goLast.GetComponent<buttonScript>().cursorIsOnTheButton = false;
				}
			}
		}
		if(go!=null){
			goLast = go;
		}
		// Cleared so that a frame with no hit leaves go null.
		go = null;
	}
}
