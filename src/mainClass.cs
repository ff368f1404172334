using UnityEngine;

/// <summary>
/// The level itself, on the object named PrefabLevel: whether it is won or lost, popping balls,
/// turning future-bounce balls into bounce balls, the landing sounds, and saving a win.
/// </summary>
public class mainClass : MonoBehaviour {
	public bool isLose;
	public bool isWin;

	private ScoreSound fall;
	private ScoreSound fallSmall;

	void Awake () {
		AudioSource source = gameObject.AddComponent<AudioSource>();
		fall = new ScoreSound(source, "fall");
		fallSmall = new ScoreSound(source, "fallSmall");
		// Each load of the level counts as a reset of it.
		Score.Instance._json["level"][Application.loadedLevel.ToString()]["resets"].AsInt += 1;
		Score.Instance.saveOnDevice();
	}

	/// <summary>
	/// The pop effect and sound at a ball, 130 nearer the camera.
	/// </summary>
	void lopEffect (GameObject ball) {
		Vector3 position = ball.transform.position - new Vector3(0, 0, 130);
		GameObject effect = Instantiate(Resources.Load("otherPrefabs/Lop3", typeof(GameObject)), position, Quaternion.identity) as GameObject;
		effect.transform.GetChild(0).particleEmitter.Emit(20);
		effect.transform.GetChild(1).particleEmitter.Emit(1);
		Score.Instance.PopBubble2.Play();
	}

	/// <summary>
	/// Pops the ball; a ball that carries stars lets them fly to the level's star slots.
	/// </summary>
	public void ballLop (GameObject ball) {
		lopEffect(ball);
		if (ball.GetComponent<StarsInBall>()) {
			ball.GetComponent<StarsInBall>().showStar();
		}
		Destroy(ball);
	}

	/// <summary>
	/// The future-bounce ball becomes a bounce ball where it is and throws the characters from now on.
	/// </summary>
	public void futureImpulseTransform (GameObject ball) {
		lopEffect(ball);
		ball.AddComponent<bounceBallScript>();
	}

	/// <summary>
	/// Saves the loaded level as won with the stars collected (never fewer than before), moves the
	/// current level past it, and posts the score.
	/// </summary>
	public void Win () {
		int level = Application.loadedLevel;
		int stars = Mathf.Min(GameObject.Find("LevelSettings").GetComponent<levelSettings>().numberOfCollectedStar, 3);
		if (stars > Score.Instance._jsonInternal["level"][level.ToString()]["stars"].AsInt) {
			Score.Instance._jsonInternal["level"][level.ToString()]["stars"].AsInt = stars;
		}
		if (Score.Instance._json["currentLevel"].AsInt == level) {
			Score.Instance._json["currentLevel"].AsInt = level + 1;
		}
		Score.Instance.saveOnDevice();
		GameObject.FindWithTag("facebookBtn").GetComponent<HSController>().PostScores(level);
	}

	public void playFall () {
		fall.Play();
	}

	public void playFallSmall () {
		fallSmall.Play();
	}
}
