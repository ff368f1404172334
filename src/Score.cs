using UnityEngine;
using SimpleJSON;
using System.Reflection;

/// <summary>
/// The player's data, settings, sounds and timers. Created on first use of Instance and kept across
/// level loads; Awake loads everything from PlayerPrefs and saveOnDevice writes it back.
/// </summary>
public class Score : MonoBehaviour
{
	private static Score instance;

	public static Score Instance {
		get {
			if (instance == null) {
				instance = new GameObject ("Score").AddComponent<Score> ();
			}
			return instance;
		}
	}

	public static JSONNode Json {
		get { return Instance._json; }
	}

	// Save data: currentLevel, locationsOpened, coins, candy, energy, playerName, timeOfEnergyRest,
	// timeOfAskFrRest and level.<n>.resets.
	public JSONNode _json;
	// Stars won in each level: level.<n>.stars.
	public JSONNode _jsonInternal;
	// The friends' gifts and asks shown in the messages window.
	public JSONNode _jsonOpen;

	public bool isTap = true;
	public bool updateStars;
	public string debuginfo = string.Empty;
	public string smallPopup = string.Empty;
	// Ten tints for the back layer, then ten for the front.
	public Color[] tintColors = new Color[20];
	public int noti = 1;
	public bool sound = true;
	public float musicVolume = 1f;
	public float soundVolume = 1f;

	public int maxEnergy = 5;
	// Seconds until energy is full again, and the seconds for one unit of it.
	public float timeToRestoreEnergy;
	public float timeToRestoreEnergyDefaultStep = 600f;
	// Seconds until friends can be asked again.
	public float timeToRestoreAskFriend;

	public ScoreSound btnPush, jumpSound, PopBubble2, happy_high, happy_low, jump_low, jump_high_1, laugh_low, laugh_high_1, ouch_high_1, ouch_low_2, sad_high, sad_low;

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
		for (int i = 0; i < tintColors.Length; i++) {
			tintColors [i] = Color.white;
		}
		_json = JSON.Parse (PlayerPrefs.GetString ("json", "{\"currentLevel\":1,\"locationsOpened\":1,\"coins\":0,\"candy\":0,\"energy\":5,\"playerName\":\"anonim\",\"timeOfEnergyRest\":\"0\",\"timeOfAskFrRest\":\"0\"}"));
		_jsonInternal = JSON.Parse (PlayerPrefs.GetString ("jsonInternal", "{\"level\":{}}"));
		_jsonOpen = JSON.Parse (PlayerPrefs.GetString ("jsonOpen", "{\"gifts\":{\"count\":0},\"asks\":{\"count\":0}}"));
		sound = PlayerPrefs.GetInt ("sound", 1) == 1;
		soundVolume = PlayerPrefs.GetFloat ("soundVolume", 1f);
		musicVolume = PlayerPrefs.GetFloat ("musicVolume", 1f);
		noti = PlayerPrefs.GetInt ("noti", 1);
		timeToRestoreEnergy = _json ["timeOfEnergyRest"].AsFloat;
		timeToRestoreAskFriend = _json ["timeOfAskFrRest"].AsFloat;

		// Each sound plays the clip of its own name on a source of its own, so sounds can overlap.
		foreach (FieldInfo field in GetType ().GetFields ()) {
			if (field.FieldType == typeof(ScoreSound)) {
				field.SetValue (this, new ScoreSound (gameObject.AddComponent<AudioSource> (), field.Name));
			}
		}
	}

	void Update ()
	{
		// Energy comes back one unit for each step of time that passes, and is full at zero.
		if (_json ["energy"].AsInt < maxEnergy) {
			timeToRestoreEnergy = Mathf.Max (timeToRestoreEnergy - Time.deltaTime, 0f);
			int missing = Mathf.Min (Mathf.CeilToInt (timeToRestoreEnergy / timeToRestoreEnergyDefaultStep), maxEnergy);
			if (_json ["energy"].AsInt < maxEnergy - missing) {
				_json ["energy"].AsInt = maxEnergy - missing;
			}
		} else {
			timeToRestoreEnergy = 0f;
		}
		timeToRestoreAskFriend = Mathf.Max (timeToRestoreAskFriend - Time.deltaTime, 0f);
	}

	public void TapOn ()
	{
		isTap = true;
	}

	/// <summary>
	/// Time left until friends can be asked again, as minutes:seconds.
	/// </summary>
	public string timeToAskFriend ()
	{
		int seconds = Mathf.FloorToInt (timeToRestoreAskFriend);
		return (seconds / 60) + ":" + (seconds % 60).ToString ("00");
	}

	public void saveOnDevice ()
	{
		_json ["timeOfEnergyRest"] = timeToRestoreEnergy.ToString ();
		_json ["timeOfAskFrRest"] = timeToRestoreAskFriend.ToString ();
		PlayerPrefs.SetString ("json", _json.ToString ());
		PlayerPrefs.SetString ("jsonInternal", _jsonInternal.ToString ());
		PlayerPrefs.SetString ("jsonOpen", _jsonOpen.ToString ());
		PlayerPrefs.SetInt ("sound", sound ? 1 : 0);
		PlayerPrefs.SetFloat ("soundVolume", soundVolume);
		PlayerPrefs.SetFloat ("musicVolume", musicVolume);
		PlayerPrefs.SetInt ("noti", noti);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Asks the score server for the friends' scores through the HSController on the facebookBtn object.
	/// </summary>
	public void ReloadFriendsScore ()
	{
		HSController hs = GameObject.FindWithTag ("facebookBtn").GetComponent<HSController> ();
		hs.StartCoroutine (hs.GetScores (string.Empty));
	}
}

/// <summary>
/// One of the game's sounds, played on its own AudioSource of the Score object while sound is on.
/// </summary>
public class ScoreSound
{
	private AudioSource source;
	private AudioClip clip;

	public ScoreSound (AudioSource source, string clipName)
	{
		this.source = source;
		clip = Resources.Load ("Sounds/" + clipName, typeof(AudioClip)) as AudioClip;
	}

	public ScoreSound Play ()
	{
		if (Score.Instance.sound) {
			source.clip = clip;
			source.volume = Score.Instance.soundVolume;
			source.Play ();
		}
		return this;
	}

	/// <summary>
	/// Makes the play just started begin seconds later instead.
	/// </summary>
	public ScoreSound Delay (float seconds)
	{
		if (source.isPlaying && source.clip == clip) {
			source.Stop ();
			source.PlayDelayed (seconds);
		}
		return this;
	}

	/// <summary>
	/// Plays over whatever is playing.
	/// </summary>
	public ScoreSound PlayClone ()
	{
		if (Score.Instance.sound) {
			source.PlayOneShot (clip, Score.Instance.soundVolume);
		}
		return this;
	}
}
