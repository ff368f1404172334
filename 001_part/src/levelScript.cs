using UnityEngine;

/// <summary>
/// A level button of the level select: its number within the location (1 to 10), the location shown
/// (0 for the first), its kind, and whether its stars need counting again.
/// </summary>
public class levelScript : MonoBehaviour {
	public int numberOfLevel = 1;
	public int location;
	public int typeOfLevel = 3;
	public bool update;

	void Update () {
		// Follows the location that the level select shows, e.g. "Location3" gives 2.
		location = int.Parse(GameObject.Find("Locations").transform.GetChild(0).name.Replace("Location", string.Empty)) - 1;
	}
}
