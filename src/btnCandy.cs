/*
 * On tap, logs a Show candy shop analytics event valued with the current level, and spawns the
 * PopCandy popup from Resources.
 */
using UnityEngine;
using System.Collections.Generic;

public class btnCandy : MonoBehaviour {
	void OnTap () {
		Dictionary<string, string> eventDictionary = new Dictionary<string, string>();
		eventDictionary.Add("number of loaded level", Application.loadedLevel.ToString());
		eventDictionary.Add("current level", Score.Instance._json["currentLevel"].ToString());
		eventDictionary.Add("energy left", Score.Instance._json["energy"].ToString());
		eventDictionary.Add("coins left", Score.Instance._json["coins"].ToString());
		eventDictionary.Add("candies left", Score.Instance._json["candy"].ToString());
		// Score.Instance._json must hold currentLevel, energy, coins and candy, because each is
		// read before the popup spawns.
		GA.API.Design.NewEvent("Show candy shop", Score.Instance._json["currentLevel"].AsFloat);
		// Spawned directly at z -100, with no later reposition.
		GameObject popCandy = Instantiate(Resources.Load("PopPrefabs/PopCandy", typeof(GameObject)), new Vector3(0, 0, -100), Quaternion.identity) as GameObject;
	}
}
