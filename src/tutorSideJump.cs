/*
 * Tutorial overlay for the side jump. It holds Score.Instance.isTap false each frame, restores it
 * on destroy, and is removed on click. startMoving shows the green and base sprites and sets the
 * futureBounce frame to 8. lopBase and lopFutureBounce each spawn a Lop3 burst at a child's
 * position and play a pop sound. lopBase then hides the base, while lopFutureBounce switches the
 * future bounce to frame 9.
 */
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
        // The effect is placed 130 units lower in z than the base sprite.
        Vector3 position = transform.FindChild("base").position - new Vector3(0, 0, 130);
        Object effectPrefab = Resources.Load("otherPrefabs/Lop3", typeof(GameObject));
        GameObject effect = Instantiate(effectPrefab, position, Quaternion.identity) as GameObject;
        effect.transform.position = position;
        // The prefab's first two children must carry particle emitters: the first emits 20
        // particles and the second emits 1.
        effect.transform.GetChild(0).particleEmitter.Emit(20);
        effect.transform.GetChild(1).particleEmitter.Emit(1);
        // The base and its first child are hidden with alpha rather than destroyed, so startMoving
        // can show them again.
        transform.FindChild("base").GetComponent<OTSprite>().alpha = 0;
        transform.FindChild("base").GetChild(0).GetComponent<OTSprite>().alpha = 0;
        Score.Instance.PopBubble2.Play();
    }

    void lopFutureBounce(){
        // Same burst as lopBase, but centred on the future-bounce sprite, which changes frame
        // instead of hiding.
        Vector3 position = transform.FindChild("futureBounce").position - new Vector3(0, 0, 130);
        Object effectPrefab = Resources.Load("otherPrefabs/Lop3", typeof(GameObject));
        GameObject effect = Instantiate(effectPrefab, position, Quaternion.identity) as GameObject;
        effect.transform.position = position;
        effect.transform.GetChild(0).particleEmitter.Emit(20);
        effect.transform.GetChild(1).particleEmitter.Emit(1);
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
