using UnityEngine;

public class tutorSpike : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        Score.Instance.isTap = false;
	}

    void lop(){
        Vector3 i = transform.FindChild("green").position - new Vector3(0, 0, 130);
        Object levity;
        GameObject tempObject;
        string showString = string.Empty;
        showString = "otherPrefabs/Lop3";
        levity = Resources.Load(showString, typeof(GameObject));
        tempObject = Instantiate(levity, i, Quaternion.identity) as GameObject;
        tempObject.transform.position = i;
        tempObject.transform.GetChild(0).particleEmitter.Emit(20);
        tempObject.transform.GetChild(1).particleEmitter.Emit(1);
        transform.FindChild("green").GetComponent<OTSprite>().alpha = 0;
        Score.Instance.ouch_high_1.Play();
    }

    void startMoving(){
        transform.FindChild("green").GetComponent<OTSprite>().alpha = 1;
    }

    private void OnDestroy(){
        Score.Instance.isTap = true;
    }
    void OnMouseUp(){
        Destroy(gameObject);
    }
}
