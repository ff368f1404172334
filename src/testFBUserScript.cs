/*
 * On Start, writes a fixed test name into Score.Json's playerName. The tap handlers do nothing,
 * and getJavaDataType returns the bool type.
 */
using UnityEngine;

public class testFBUserScript : MonoBehaviour {

	public static System.Type getJavaDataType()
  	{
	  return typeof( bool );
    }
	// Use this for initialization
	void Start () {
        Score.Json["playerName"].Value = "TestPlayer";
	}
	
    int taps = 0;
    void OnTap() {
    }

    void OnStay() {
    }

    void OnReleseFirst() {
    }
    void OnReleseSecond() {
    }
}
