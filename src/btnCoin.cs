/*
 * On tap, logs a Show coin shop analytics event valued with the current level, and spawns PopCoins
 * at the origin with z -100.
 */
using UnityEngine;
using System.Collections.Generic;

public class btnCoin : MonoBehaviour {
	void OnTap () {
		Dictionary<string, string> eventDictionary = new Dictionary<string, string>();
		eventDictionary.Add("number of loaded level", Application.loadedLevel.ToString());
		eventDictionary.Add("current level", Score.Instance._json["currentLevel"].ToString());
		eventDictionary.Add("energy left", Score.Instance._json["energy"].ToString());
		eventDictionary.Add("coins left", Score.Instance._json["coins"].ToString());
		eventDictionary.Add("candies left", Score.Instance._json["candy"].ToString());
		// AsFloat reads the stored currentLevel as the event's numeric value.
		GA.API.Design.NewEvent("Show coin shop", Score.Instance._json["currentLevel"].AsFloat);
		GameObject popCoin = Instantiate(Resources.Load("PopPrefabs/PopCoins", typeof(GameObject)), new Vector3(0, 0, -100), Quaternion.identity) as GameObject;
	}
}
