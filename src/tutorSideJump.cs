using UnityEngine;

public class tutorSideJump : MonoBehaviour {
        
    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {

        Score.Instance.isTap = false;
	}

    void startMoving(){
        transform.FindChild("green").GetComponent<OTSprite>().alpha = 1;
        transform.FindChild("base").GetComponent<OTSprite>().alpha = 1;
        transform.FindChild("base").GetChild(0).GetComponent<OTSprite>().alpha = 1;
        transform.FindChild("futureBounce").GetComponent<OTSprite>().frameIndex = 8;
    }

    void lopBase(){
        Vector3 i = transform.FindChild("base").position - new Vector3(0, 0, 130);
        Object levity;
        GameObject tempObject;
        string showString = string.Empty;
        showString = "otherPrefabs/Lop3";
        levity = Resources.Load(showString, typeof(GameObject));
        tempObject = Instantiate(levity, i, Quaternion.identity) as GameObject;
        tempObject.transform.position = i;
        tempObject.transform.GetChild(0).particleEmitter.Emit(20);
        tempObject.transform.GetChild(1).particleEmitter.Emit(1);
        transform.FindChild("base").GetComponent<OTSprite>().alpha = 0;
        transform.FindChild("base").GetChild(0).GetComponent<OTSprite>().alpha = 0;
        Score.Instance.PopBubble2.Play();
    }

    void lopFutureBounce(){
        Vector3 i = transform.FindChild("futureBounce").position - new Vector3(0, 0, 130);
        Object levity;
        GameObject tempObject;
        string showString = string.Empty;
        showString = "otherPrefabs/Lop3";
        levity = Resources.Load(showString, typeof(GameObject));
        tempObject = Instantiate(levity, i, Quaternion.identity) as GameObject;
        tempObject.transform.position = i;
        tempObject.transform.GetChild(0).particleEmitter.Emit(20);
        tempObject.transform.GetChild(1).particleEmitter.Emit(1);
        transform.FindChild("futureBounce").GetComponent<OTSprite>().frameIndex = 9;
        Score.Instance.PopBubble2.Play();
    }

    private void OnDestroy(){
        Score.Instance.isTap = true;
    }
    void OnMouseUp(){
        Destroy(gameObject);
    }
}
