/*
 * Handles taps on level buttons when the loaded level index is above 0. Most buttons show the wait
 * screen for the current level, and resetBtnWin also removes the win pad objects. btnRefillNext
 * loads the next level directly.
 */
using UnityEngine;
 
public class resetButtonScript : MonoBehaviour {

    public bool isNextLevel;

    void OnTap() {
        if (Application.loadedLevel > 0) {
            if (name != "btnRefillNext") {
                GameObject.FindGameObjectWithTag("waitScreen").GetComponent<waitScreen>().Appear(Application.loadedLevel);
                if (name == "resetBtnWin") {
                    Destroy(GameObject.Find("WinPad"));
                    Destroy(GameObject.Find("resetBtnWin"));
                    Destroy(GameObject.Find("nextLevel"));
                    Destroy(GameObject.Find("levelSelectBtnWin"));
                }
            } else { 
                Application.LoadLevel(Application.loadedLevel+1);
            }
        }
    }

    void OnStay() {

    }
    void OnReleseFirst() { }
    void OnReleseSecond() { }
}
