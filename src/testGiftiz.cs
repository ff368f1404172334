using UnityEngine;

public class testGiftiz : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
    }

    // Update is called once per frame
    void Update () {
	
    }

    private void OnMouseDown(){
        // Fires on every click, with no guard against repeats.
        GiftizBinding.missionComplete();
    }
}
