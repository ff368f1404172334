/*
 * Keeps a sprite button on its resting frame. It trims the object name and looks up the frame's
 * _second variant. Each frame it restores the resting frame when the cursor is off the button.
 */
using UnityEngine;


public class buttonScript : MonoBehaviour {

    enum state
    {
        firstFree,
        secondFree,
        tapped
    }

    RaycastHit hit;

    public int secondStateFrameIndex;

    public bool cursorIsOnTheButton;

    public bool isFast = true;

    public string frameName = string.Empty;

    public string prevFrame = string.Empty;

    public Component action;

	// Use this for initialization
	void Awake()
	{
        // Example: the name "Play-2" becomes "Play".
        if (this.name.IndexOf("-") > -1)
        {
            this.name = this.name.Substring(0, this.name.IndexOf("-"));
        }
	}
	
	void Start()
    {
        frameName = gameObject.GetComponent<OTSprite>().frameName;
        prevFrame = frameName;
        if (gameObject.GetComponent<OTSprite>().spriteContainer)
        {
            secondStateFrameIndex = gameObject.GetComponent<OTSprite>().spriteContainer.GetFrameIndex(frameName + "_second");
        }
	}



	// Update is called once per frame
	void Update()
    {
        gameObject.GetComponent<OTSprite>().collisionDepth = gameObject.GetComponent<OTSprite>().depth;

        // Removing _on and _second compares only base names, so "play_on" and "play" count as the
        // same button.
        string currentName = gameObject.GetComponent<OTSprite>().frameName.Replace("_on", string.Empty).Replace("_second",string.Empty);

        string prevName = prevFrame.Replace("_on", string.Empty).Replace("_second", string.Empty);

        // A different base name means the sprite was switched to another image, which then becomes
        // the resting frame.
        if (currentName != prevName)
        {
            prevFrame = gameObject.GetComponent<OTSprite>().frameName;
            frameName = prevFrame;
        }

        // With prevFrame "play" and frame "play_on", a cursor off the button restores "play".
        if (!cursorIsOnTheButton && gameObject.GetComponent<OTSprite>().frameName != prevFrame)
        {
            gameObject.GetComponent<OTSprite>().frameName =  prevFrame;
        }
    }
}
