/*
 * Keeps a ball at one of four scales, also in the editor, and pulses it when Expand is called.
 * Update maps size 1..4 to scale 1, 1.1666666, 1.4 or 1.75, then grows, shrinks or holds the ball
 * at that scale. Static balls become kinematic and get a staticBottom child loaded from Resources.
 * Moving balls lose that child. A red ball copies the size of PersBlue.
 */
using UnityEngine;

[ExecuteInEditMode]
public class sizeOfBall : MonoBehaviour {

	public bool isStatic;
	public int size = 1;
	float scale = 1f;
    bool isExpand;
    bool isContract;

    public float rotSpeed;
    public float linearSpeed;
    float prevRotation;
    public void Test() {
    }
    /// <summary>
    /// Returns the last staticBallBottom child after index 0 that has no animating sprite; any that
    /// have one are destroyed during the scan.
    /// </summary>
    GameObject isStaticBottom() {
        GameObject staticBall = null;
      
        for (int i = 1; i < transform.childCount; i++) {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.tag == "staticBallBottom") {
              if(!child.GetComponent<OTAnimatingSprite>()) {
                  staticBall = child;
              } else {
                  Destroy(child);
              }
            }
        }
        return staticBall;
    }

    void Awake() {
        // Takes PersBlue's size when that object exists.
        if (name.Contains("Red") && GameObject.Find("PersBlue") != null) { 
            size = GameObject.Find("PersBlue").GetComponent<sizeOfBall>().size;
        }
        if (isStatic) {
            // Static with no plain bottom: the body becomes kinematic and gets a bottom at depth
            // -64, placed 150 back on local z.
            if(!isStaticBottom()) {
                rigidbody2D.isKinematic = true;
                Vector3 pos = new Vector3(0,0,0);
                Object staticItem = Resources.Load("otherPrefabs/staticBottom", typeof(GameObject));
                GameObject staticBottom = Instantiate(staticItem, pos, Quaternion.identity) as GameObject;
                staticBottom.GetComponent<OTSprite>().depth = -64;
                staticBottom.transform.parent = transform;
                staticBottom.transform.localPosition = pos - new Vector3(0,0, 150f);
            } else if(isStaticBottom().GetComponent<OTAnimatingSprite>()) {
                Destroy(isStaticBottom());
                rigidbody2D.isKinematic = true;
                Vector3 pos = new Vector3(0,0,0);
                Object staticItem = Resources.Load("otherPrefabs/staticBottom", typeof(GameObject));
                GameObject staticBottom = Instantiate(staticItem, pos, Quaternion.identity) as GameObject;
                staticBottom.GetComponent<OTSprite>().depth = -64;
                staticBottom.transform.parent = transform;
                staticBottom.transform.localPosition = pos - new Vector3(0,0, 150f);
            }
        } else { 
            // Moving balls get physics back and lose any bottom child at once.
            rigidbody2D.isKinematic = false;
            if (isStaticBottom()) {
                DestroyImmediate(isStaticBottom().gameObject);
            }
        }
    }

    /// <summary>
    /// Same static setup as Awake, but it also sets the new bottom's local scale to 43 and leaves
    /// an existing bottom alone.
    /// </summary>
    public void isStaticActivate() {
        if (isStatic) {
            if(!isStaticBottom()) {
                rigidbody2D.isKinematic = true;
                Vector3 pos = new Vector3(0,0,0);
                Object staticItem = Resources.Load("otherPrefabs/staticBottom", typeof(GameObject));
                GameObject staticBottom = Instantiate(staticItem, pos, Quaternion.identity) as GameObject;
                staticBottom.transform.parent = transform;
                staticBottom.transform.localScale = new Vector3(43,43,43);
                staticBottom.GetComponent<OTSprite>().depth = -64;
                staticBottom.transform.localPosition = pos - new Vector3(0,0, 150f);
            }
        } else { 
            rigidbody2D.isKinematic = false;
            if (isStaticBottom()) {
                DestroyImmediate(isStaticBottom().gameObject);
            }
        }
    }

	void Start ()  {
        // Every staticBallBottom in the scene gets depth -90, replacing the -64 set when it was
        // created.
        foreach(GameObject item in GameObject.FindGameObjectsWithTag("staticBallBottom")) {
            item.GetComponent<OTSprite>().depth = -90;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (size == 1) {
            scale = 1;
        } 
        if (size == 2) {
            scale = 1.1666666f;
        } 
        if (size == 3) {
            scale = 1.4f;
        } 
        if (size == 4) {
            scale = 1.75f;
        }
        if (isExpand) {
            // Pulse at size 4 (scale 1.75): each frame adds 0.175 until x reaches 1.95, then
            // removes 0.0875 until it is at or below 1.75. The else branch then sets the exact
            // scale.
            gameObject.transform.localScale = gameObject.transform.localScale + new Vector3(scale * 0.1f, scale * 0.1f, scale * 0.1f);
            if (gameObject.transform.localScale.x >= scale + 0.2f) {
                isExpand = false;
                isContract = true;
            }
        } else if(isContract) {
            gameObject.transform.localScale = gameObject.transform.localScale - new Vector3(scale * 0.05f, scale * 0.05f, scale * 0.05f);
            if (gameObject.transform.localScale.x <= scale) {
                isExpand = false;
                isContract = false;
            }
        } else { 
            gameObject.transform.localScale = new Vector3(scale, scale, scale);
        }    
        float staticSize = 43;
        // The bottom is held at scale 43 and identity rotation so it does not turn with the ball.
        if (isStaticBottom()) {
            isStaticBottom().transform.localScale = new Vector3(staticSize, staticSize, staticSize);
            isStaticBottom().transform.rotation = Quaternion.identity;
        }
	}

    public void Expand(float deform) {
        if (size == 1) {
            scale = 1;
        } 
        if (size == 2) {
            scale = 1.1666666f;
        } 
        if (size == 3) {
            scale = 1.4f;
        } 
        if (size == 4) {
            scale = 1.75f;
        }
        // Squashes to scale × (1 − deform), e.g. deform 0.2 at size 1 gives 0.8; Update then grows
        // it through the pulse.
        gameObject.transform.localScale = new Vector3(scale * (1f - deform), scale * (1f - deform), scale * (1f - deform));
        isExpand = true;
    }
}
