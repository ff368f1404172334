using UnityEngine;
using SimpleJSON;

public class starScript : MonoBehaviour {

    public int numberOfStar;

	// Use this for initialization
	void Start () {
        // A negative stored count is read by magnitude.
        int resets = Mathf.Abs(Score.Instance._json["level"][Application.loadedLevel.ToString()]["resets"].AsInt);
        // More than 3 resets removes star 3; more than 6 also removes star 2.
        if (resets > 3 && numberOfStar == 3){
            Destroy(gameObject);
        }
        if (resets > 6 && numberOfStar == 2){
            Destroy(gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
