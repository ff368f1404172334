using UnityEngine;

/// <summary>
/// A level button of the level select: its number within the location (1 to 10), the location shown
/// (0 for the first), its kind, and whether its stars need counting again. A tap plays the level.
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

	/// <summary>
	/// A reached level spends one energy and loads through the wait screen; with no energy the player is
	/// asked to buy more. A level past the current one does nothing.
	/// </summary>
	void OnTap () {
		int level = numberOfLevel + location*10;
		if (level > Score.Instance._json["currentLevel"].AsInt) {
			return;
		}
		if (Score.Instance._json["energy"].AsInt > 0) {
			Score.Instance._json["energy"].AsInt -= 1;
			Score.Instance.timeToRestoreEnergy += Score.Instance.timeToRestoreEnergyDefaultStep;
			Score.Instance.saveOnDevice();
			GameObject.FindWithTag("waitScreen").GetComponent<waitScreen>().Appear(level);
		}
		else {
			GameObject gameObj = Instantiate(Resources.Load("otherPrefabs/smallPopup", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			gameObj.GetComponent<smallPopupScript>().InitPopup("You don't have enough energy.", "Cancel", "Buy Energy", "needMoreEnergy", string.Empty);
		}
	}
}
