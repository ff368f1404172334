/*
 * Drag knob for the music or sound volume; the object's name decides which one by whether it
 * contains "Music". Start places the knob from the stored volume. Update clamps the knob's x to
 * the xMin to xMax range, turns it into a 0 to 1 volume, stores it in Score.Instance, and writes a
 * percentage to the sibling "text" mesh.
 */
using UnityEngine;

public class volumeController : MonoBehaviour {

    float x;
    public float xMin;
    public float xMax = 1000;
    float y;
    public float volume = 1;
	// Use this for initialization
	void Start () {

        y = transform.localPosition.y;
        if (name.Contains("Music"))
        {
            // Stored volume maps linearly onto the track; with xMin 0, xMax 1000 and volume 0.25,
            // x is 250.
            x = Score.Instance.musicVolume * (xMax - xMin) + xMin;
        }
        else {
            x = Score.Instance.soundVolume * (xMax - xMin) + xMin;
        }
        Vector3 v3 = new Vector3(x, y, transform.localPosition.z);
        transform.localPosition = v3;
	}

	// Update is called once per frame
	void Update () {
        // y stays at its Start value, so the knob can only move sideways.
        x = transform.localPosition.x;
        if (x < xMin){
            x = xMin;
        }
        if (x > xMax){
            x = xMax;
        }
        // Requires xMax greater than xMin; x at 750 on a 0 to 1000 track gives 0.75, shown as
        // "75%".
        volume = (x - xMin) / (xMax - xMin);
        Vector3 v3 = new Vector3(x, y, transform.localPosition.z);
        transform.localPosition = v3;
        if (name.Contains("Music")){
            Score.Instance.musicVolume = volume;
            transform.parent.FindChild("text").GetComponent<TextMesh>().text = Mathf.RoundToInt(volume * 100) + "%";
        }else{
            Score.Instance.soundVolume = volume;
            transform.parent.FindChild("text").GetComponent<TextMesh>().text = Mathf.RoundToInt(volume * 100) + "%";
        }
	}
    void OnDestroy(){
        // saveOnDevice runs only when the music knob is destroyed; destroying the sound knob calls
        // no save.
        if(name.Contains("Music")){
            Score.Instance.saveOnDevice();
        }
    }
}
