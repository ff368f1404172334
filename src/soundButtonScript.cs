/*
 * Flips the global sound flag on tap, after putting the old flag and the current level into a
 * local dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class soundButtonScript : MonoBehaviour {

    void OnTap() {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("sound turn off", Score.Instance.sound.ToString());
        data.Add("current level", Score.Instance._json["currentLevel"].ToString());
        Score.Instance.sound = !Score.Instance.sound;
    }

    void OnStay() { }
    void OnReleseFirst() { }
    void OnReleseSecond() { }
}
