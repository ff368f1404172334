/*
 * Creates and updates drop shadows for a ball as it nears the floor at y 22 and the side walls at
 * x ±148. Each shadow is spawned from the Shadow prefab when the ball comes within 40 times its
 * scale of that surface. It is then moved and rescaled every frame, and destroyed when the ball
 * moves out of range or is itself destroyed.
 */
using UnityEngine;


public class ballShadow : MonoBehaviour {
	
	bool isBottomShadow;
	bool isSideShadow;
	
	GameObject bottomShadow;
	GameObject sideShadow;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!isBottomShadow) {
			// Example: with a y scale of 1, the bottom shadow appears once the ball's y drops
			// below 57.
			if ((gameObject.transform.position.y - 17) < gameObject.transform.localScale.y * 40) // 17 для точности
			{
				var shadow = Resources.Load("otherPrefabs/Shadow", typeof(GameObject));
	
				bottomShadow = Instantiate(shadow, Vector3.zero, Quaternion.identity) as GameObject;
				bottomShadow.transform.position = new Vector3(gameObject.transform.position.x, 22f, -10f);
				// The shadow grows as the ball descends. With scale 1, y 56 gives 1 - 0.5 = 0.5
				// (shown at 0.4), and y 46 gives 1 (shown at 0.8).
				float sc = gameObject.transform.localScale.x * ((gameObject.transform.position.y - 26 - gameObject.transform.localScale.y * 20) / (gameObject.transform.localScale.y * 20));
				sc = gameObject.transform.localScale.x - sc;
				bottomShadow.transform.localScale = new Vector3(sc * 0.8f, sc * 0.8f, 1f);
				isBottomShadow = true;
			}
		}
		else {
			bottomShadow.transform.position = new Vector3(gameObject.transform.position.x, 22f, -10f);
			float sc = gameObject.transform.localScale.x * ((gameObject.transform.position.y - 26 - gameObject.transform.localScale.y * 20) / (gameObject.transform.localScale.y * 20));
			sc = gameObject.transform.localScale.x - sc;
			bottomShadow.transform.localScale = new Vector3(sc * 0.8f, sc * 0.8f, 1f);
			if ((gameObject.transform.position.y - 17) > gameObject.transform.localScale.y * 40) {
				isBottomShadow = false;
				Destroy(bottomShadow);
				
			}
		}
		
		if (!isSideShadow) {
			if ((148f - Mathf.Abs(gameObject.transform.position.x)) < gameObject.transform.localScale.y * 40)	{
				var shadow = Resources.Load("otherPrefabs/Shadow", typeof(GameObject));
	
				sideShadow = Instantiate(shadow, Vector3.zero, Quaternion.identity) as GameObject;
				float shSign = 148f;
				// The shadow goes on the wall nearer the ball, chosen by the sign of x.
				if (gameObject.transform.position.x < 0) {
					shSign = -shSign;
				}
				sideShadow.transform.position = new Vector3(shSign, gameObject.transform.position.y, -10f);
				sideShadow.transform.Rotate(new Vector3(0f, 0f, 90f));
				// With an x scale of 1, an |x| of 118 gives 1 - 0.5 = 0.5, and an |x| of 128 gives
				// 1.
				float sc = (Mathf.Abs(shSign) - Mathf.Abs(gameObject.transform.position.x) - gameObject.transform.localScale.x * 20) / 20;
				sc = gameObject.transform.localScale.x - sc;
				sideShadow.transform.localScale = new Vector3(sc, sc, 1f);
				isSideShadow = true;
			}
		}
		else {
			float shSign = 148f;
			if (gameObject.transform.position.x < 0) {
				shSign = -shSign;
			}
			sideShadow.transform.position = new Vector3(shSign, gameObject.transform.position.y, -10f);
			float sc = (Mathf.Abs(shSign) - Mathf.Abs(gameObject.transform.position.x) - gameObject.transform.localScale.x * 20) / 20;
			sc = gameObject.transform.localScale.x - sc;
			sideShadow.transform.localScale = new Vector3(sc, sc, 1f);
			if ((148f - Mathf.Abs(gameObject.transform.position.x)) > gameObject.transform.localScale.y * 40) {
				isSideShadow = false;
				Destroy(sideShadow);
				
			}
		}
	}
	
	/// <summary>
	/// The shadows are separate objects, so they are removed together with the ball.
	/// </summary>
	void OnDestroy() {
		Destroy(bottomShadow);
		Destroy(sideShadow);
	}
}
