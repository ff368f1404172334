/*
 * Shows a level's earned stars (0 to 3) on the level-select screen by moving three child star
 * sprites to depth -10 when earned and 0 when not. StarCount reads the level number, location and
 * type from the parent's levelScript and looks up the stars in Score.Instance._jsonInternal. It
 * runs 0.3 seconds after Start and again from Update whenever the parent's update flag or
 * Score.Instance.updateStars is set, or the parent's location changes.
 */
using UnityEngine;
using SimpleJSON;

public class starsInLevelSelect : MonoBehaviour {

    private int numberOfLevel = 1;
    private int location = -1;
    private int typeOfLevel = 3;
	// Use this for initialization
	void Start () {
        Invoke("StarCount", 0.3f);
	}
	
    public void StarCount(){

        numberOfLevel = transform.parent.GetComponent<levelScript>().numberOfLevel;
        location = transform.parent.GetComponent<levelScript>().location;
        typeOfLevel = transform.parent.GetComponent<levelScript>().typeOfLevel;
        // Levels are numbered ten per location; level 3 in location 2 gives key "23".
        int lvl = numberOfLevel + location*10;
        int starsPiece = 0;
        int starsPiece1 = 0;
        int starsPiece2 = 0;
        if (Score.Instance._jsonInternal["level"][lvl.ToString()]["stars"].AsInt == 3){
            starsPiece = 1;
            starsPiece1 = 1;
            starsPiece2 = 1;
        }
        else if (Score.Instance._jsonInternal["level"][lvl.ToString()]["stars"].AsInt == 2){
            starsPiece = 1;
            starsPiece1 = 1;
            starsPiece2 = 0;
        }
        else if (Score.Instance._jsonInternal["level"][lvl.ToString()]["stars"].AsInt == 1){
            starsPiece = 1;
            starsPiece1 = 0;
            starsPiece2 = 0;
        }
        else {
            starsPiece = 0;
            starsPiece1 = 0;
            starsPiece2 = 0;
        }
        transform.FindChild("star1").GetComponent<OTSprite>().depth = -10 * (starsPiece);
        transform.FindChild("star2").GetComponent<OTSprite>().depth = -10 * (starsPiece1);
        transform.FindChild("star3").GetComponent<OTSprite>().depth = -10 * (starsPiece2);
    }
	// Update is called once per frame
	void Update () {
        bool needUpdate = transform.parent.GetComponent<levelScript>().update;
        if (needUpdate || Score.Instance.updateStars){
            StarCount();
            // Only the parent's flag is cleared here; while updateStars stays true, StarCount runs
            // every frame.
            transform.parent.GetComponent<levelScript>().update = false;
        }
        // StarCount copies the new location, so this fires once per change. Because location
        // starts at -1, the first Update recounts ahead of the delayed call unless the parent's
        // location is -1.
        if(location != transform.parent.GetComponent<levelScript>().location){
            StarCount();
        }
	}
}
