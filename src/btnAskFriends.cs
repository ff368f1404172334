/*
 * On tap, records an analytics design event valued with the current level, then opens the
 * PopTutorialSoonAvailableFriendInvite popup from Resources.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class btnAskFriends : MonoBehaviour {
	void OnTap () {

		Dictionary<string, string> eventDictionary = new Dictionary<string, string>();
		eventDictionary.Add("current level", Score.Instance._json["currentLevel"].ToString());
		eventDictionary.Add("energy left", Score.Instance._json["energy"].ToString());
		eventDictionary.Add("coins left", Score.Instance._json["coins"].ToString());
		eventDictionary.Add("candies left", Score.Instance._json["candy"].ToString());
		eventDictionary.Add("local time", DateTime.Now.Hour.ToString());
		eventDictionary.Add("local day", DateTime.Now.DayOfWeek.ToString());
		GA.API.Design.NewEvent("Ask friends btn", Score.Instance._json["currentLevel"].AsFloat);

		// The popup is moved to z -210 after spawning, so it sits at that depth rather than at the
		// origin.
		GameObject popCandy = Instantiate(Resources.Load("PopPrefabs/PopTutorialSoonAvailableFriendInvite", typeof(GameObject)), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        popCandy.transform.position = new Vector3(0, 0, -210);
	}
}
