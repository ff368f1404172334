using UnityEngine;

/// <summary>
/// The level's star slots; each star that flies in takes the next free one.
/// </summary>
public class levelSettings : MonoBehaviour {
	public Vector3[] starsPosition;
	public int numberOfCollectedStar;
}
