using UnityEngine;

/// <summary>
/// Level select state on the main camera: whether a window is still loading, and the scroll of the
/// location view.
/// </summary>
public class levelSelect : MonoBehaviour {
	public bool isLoading;
	public Vector2 scrollViewVector = Vector2.zero;
}
