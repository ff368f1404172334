using UnityEngine;

/// <summary>
/// Real-money purchases, on the object named loading: the product goes to the app store, and only a
/// paid answer could grant anything.
/// </summary>
public class inapppurchace : MonoBehaviour {
	public void buy (string id) {
		Store.Buy(id, OnAnswer);
	}

	void OnAnswer (string id, bool paid) {
		if (!paid) {
			print("Purchase of " + id + " was not paid; nothing granted.");
		}
	}
}
