using UnityEngine;

/// <summary>
/// Holds no state or behavior; both lifecycle methods are empty.
/// </summary>
public class FacebookGameObject : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
