using UnityEngine;

public class sunScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Path duration scales with Time.timeScale at Start. It loops linearly without ever
        // stopping.
        iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("sunPath1"), "time", Time.timeScale * 50f, "easetype", iTween.EaseType.linear, "looptype", "loop"));
	}
	
	// Update is called once per frame
	void Update () {
        
	}
}
