using UnityEngine;

/// <summary>
/// The social network button, on the object tagged facebookBtn beside HSController: asks friends
/// for help, then makes the player wait before asking again.
/// </summary>
public class facrbookBtnScript : MonoBehaviour {
	// Seconds before friends can be asked again.
	public float askFriendWait = 1800f;

	public void CallAppRequestAsFriendSelector () {
		FB.AppRequest("Send me some candies, please!", "Ask friends", OnRequestSent);
	}

	void OnRequestSent (FBResult result) {
		if (result.Error == null) {
			Score.Instance.timeToRestoreAskFriend = askFriendWait;
			Score.Instance.saveOnDevice();
		}
	}
}
