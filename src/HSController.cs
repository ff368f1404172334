using UnityEngine;
using System.Collections;

public class HSController : MonoBehaviour {
	
	private string secretKey = "SECRET_KEY_PLACEHOLDER"; // Must be the same as the one stored on the server
	private string addScoreURL = "http://scores.example/addscore.php";
	private string highscoreURL = "http://scores.example/getscore.php";
	
	GUIStyle BigFontStyle = new GUIStyle();	
	void OnGUI () {
	}
	
	static public string textLabel = "text";
	
	// Use this for initialization
	void Start () {
	
	}
	
	int delay = 100;
	
	// Update is called once per frame
	void Update () {
	}
	
	public void PostScores(int level)
	{
		string myId = "";
		
		int loc = Score.Instance._json["currentLevel"].AsInt;
		int openedLoc = Score.Instance._json["locationsOpened"].AsInt;
		
		// Arguments map by position: locationsOpened is sent as location and currentLevel as
		// score. Resets are read for this level, using the level number as a string key.
		StartCoroutine(PostScores(myId,Score.Instance._json["level"][level.ToString()]["resets"].AsInt,level,openedLoc,loc,Score.Instance._json["playerName"]));
	}
	
	public IEnumerator PostScores(string id,int resets,int level,int location, int score,string name="anonim")
	{
		// The server must rebuild this exact concatenation with no separators: id, then resets,
		// then level, then the key. Score, location and name are sent but not hashed.
		string hash = MD5Test.Md5Sum(id +resets+level+ secretKey);
		
		string post_url = addScoreURL + "?id=" + WWW.EscapeURL(id) + "&score=" + score +"&location="+location+ "&resets=" + resets + "&level=" + level + "&name=" + WWW.EscapeURL(name) + "&hash=" + hash;
		
		// Post the URL to the site and create a download object to get the result.
		WWW hs_post = new WWW(post_url);
		yield return hs_post; // Wait until the download is done
		
		print("post is ok");
		
		if (hs_post.error != null)
		{
			print("There was an error posting the high score: " + hs_post.error);
		}
	}
	
	
	public void PostResourses()
	{
		string myId = "";
		StartCoroutine(PostResourses(myId,Score.Instance._json["playerName"],Score.Instance._json["coins"].AsInt,Score.Instance._json["candy"].AsInt,Score.Instance._json["timeOfEnergyRest"],Score.Instance._json["timeOfAskFrRest"]));
	}
	
	public IEnumerator PostResourses(string id,string name,int coins,int candies,string timeEnergy,string timeFriendsAsk)
	{
		
		// Hashed in the order id, coins, candies, timeEnergy, then the key. Name and
		// timeFriendsAsk are sent but not hashed.
		string hash = MD5Test.Md5Sum(id +coins+candies+timeEnergy+ secretKey);
		
		string post_url = addScoreURL + "?id=" + id + "&coins=" + coins +"&candies="+candies+ "&name=" + WWW.EscapeURL(name) + "&timeEnergy=" + timeEnergy + "&timeFriendsAsk=" + timeFriendsAsk + "&hash=" + hash;
		
		// Post the URL to the site and create a download object to get the result.
		WWW hs_post = new WWW(post_url);
		yield return hs_post; // Wait until the download is done
		
		if (hs_post.error != null)
		{
			print("There was an error posting the resources: " + hs_post.error);
		}
	}
		
	public IEnumerator GetScores(string id)
	{
		// textLabel is static, so every instance shares this status text.
		textLabel = "Loading Scores";
		WWW hs_get = new WWW(highscoreURL+"?id=" + id);
		yield return hs_get;
		
		if (hs_get.error != null)
		{
			print("There was an error getting the high score: " + hs_get.error);
		}
	}
}
