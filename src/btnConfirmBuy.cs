using UnityEngine;

/// <summary>
/// The confirm button of the PopBuy and PopOpenLocation popups. btnBuy fills in the trade, with the
/// currencies named as btnBuy.curency names them.
/// </summary>
public class btnConfirmBuy : MonoBehaviour {
	public int youGot;
	public float youGave;
	public string youGaveCurency = string.Empty;
	public string youGotCurency = string.Empty;

	/// <summary>
	/// The save data key that holds a currency.
	/// </summary>
	static string key (string curency) {
		if (curency == "coin") return "coins";
		return curency;
	}

	void OnTap () {
		int price = Mathf.RoundToInt(youGave);
		if (Score.Instance._json[key(youGaveCurency)].AsInt < price) {
			GameObject gameObj = Instantiate(Resources.Load("otherPrefabs/smallPopup", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			if (youGaveCurency == "coin") {
				gameObj.GetComponent<smallPopupScript>().InitPopup("You don't have enough coins.", "Cancel", "Buy Coins", "buyCoinsPopup", string.Empty);
			} else {
				gameObj.GetComponent<smallPopupScript>().InitPopup("You don't have enough candies.", "Cancel", "Buy Candies", "buyCandyPopup", string.Empty);
			}
			return;
		}
		Score.Instance._json[key(youGaveCurency)].AsInt -= price;
		if (youGotCurency == "energy") {
			// -1 fills the energy; any other amount adds up to the maximum.
			int energy = youGot == -1 ? Score.Instance.maxEnergy : Score.Instance._json["energy"].AsInt + youGot;
			Score.Instance._json["energy"].AsInt = Mathf.Min(energy, Score.Instance.maxEnergy);
		} else if (youGotCurency == "location") {
			Score.Instance._json["locationsOpened"].AsInt += 1;
			Score.Instance.smallPopup = "PopNewLocationOpened";
		} else {
			Score.Instance._json[key(youGotCurency)].AsInt += youGot;
		}
		Score.Instance.saveOnDevice();
		GameObject.FindWithTag("facebookBtn").GetComponent<HSController>().PostResourses();
		Destroy(transform.parent.gameObject);
	}
}
