/*
 * Tutorial overlay for spikes. It holds Score.Instance.isTap false each frame, restores it on
 * destroy, and closes on click. startMoving shows the green sprite. lop spawns a Lop3 burst 130
 * units lower in z than the green sprite, emits 20 and 1 particles from the effect's first two
 * children, hides the green sprite with alpha, and plays the ouch sound.
 */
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
        Vector3 position = transform.FindChild("green").position - new Vector3(0, 0, 130);
        Object effectPrefab = Resources.Load("otherPrefabs/Lop3", typeof(GameObject));
        GameObject effect = Instantiate(effectPrefab, position, Quaternion.identity) as GameObject;
        effect.transform.position = position;
        effect.transform.GetChild(0).particleEmitter.Emit(20);
        effect.transform.GetChild(1).particleEmitter.Emit(1);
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
