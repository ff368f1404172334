using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Persistent menu helper, created on first use of Instance, that draws texture buttons scaled
/// against a 760 pixel wide reference screen.
/// </summary>
public class MyGUI : MonoBehaviour
{

	private static MyGUI instance;
	public int nFiles;
	//combination
	IDictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
	static string[] formatedFileNames;

	delegate MyGUI InstanceStep ();
	/// <summary>
	/// First Instance call builds the object and swaps current to then, so later calls return the
	/// same instance without creating another.
	/// </summary>
	private static InstanceStep init = delegate { 
		GameObject g = new GameObject ("MyGUI");
		instance = g.AddComponent<MyGUI> ();
		current = then;
		return instance;
	};
	private static InstanceStep then = delegate { return instance; };
	private static InstanceStep current = init;

	public static MyGUI Instance {
		get {
			return current ();
		}
	}

	void Awake ()
	{
		//make sure that it stays in memory
		DontDestroyOnLoad (this);
	}
	// Use this for initialization
	void Start ()
	{
		print ("MyGUI start");
		// Buttons find textures by asset name, so a button label must equal a texture file name in
		// this folder.
		LoadTexturesFromDirectory ("LevelSelect/");
	}

	//loads all the textures from a directory
	private void LoadTexturesFromDirectory (string directory)
	{
		Texture2D[] texArray = Resources.LoadAll<Texture2D> (directory);
		foreach (Texture2D tex in texArray) {
			// A later texture with the same name overwrites the earlier one.
			instance.textures [tex.name] = tex;
		}
	}

	//custom button that uses textures.
	//could bec combined with the GUI Style. but doesn't really have to
	public static bool Button (Rect rect, string text, bool stratchToRect = false, float scale = 1, string textureText = "")
	{
		GUIStyle guiStyle = new GUIStyle ();
		GUI.backgroundColor = Color.white;
		guiStyle.alignment = TextAnchor.MiddleCenter;
		// Font scales with width: on a 1520 pixel screen this gives 110.
		guiStyle.fontSize = 55 * Screen.width / 760;
		// Color takes 0 to 1 values, so these clamp to plain white.
		guiStyle.normal.textColor = new Color (255, 240, 240);
		//only needed because it gets drawn as wrong fonttype in standalone APP for some reason
		Font font = Resources.Load ("font/playtime", typeof(Font)) as Font;
		guiStyle.font = font;
		rect = new Rect (rect.x, rect.y, rect.width * scale, rect.height * scale);
		//check if we have a texture of the same file name as the parameter
		if (Instance.textures.ContainsKey (text)) {
			guiStyle.normal.background = instance.textures [text];
			float widthC = Screen.width / 760f;
			if (!stratchToRect) {
				// Without stretching, size comes from the texture: a 200 wide texture on a 1520
				// screen at scale 1 is 400 wide.
				rect = new Rect (rect.x, rect.y, instance.textures [text].width * widthC * scale, instance.textures [text].height * widthC * scale);
			}
			//if the texture has a hover, assign that.
			if (instance.textures.ContainsKey (text + "_hover")) {
				guiStyle.hover.background = instance.textures [text + "_hover"];
			}
			//if the texture has an active version, assign that
			if (instance.textures.ContainsKey (text + "_active")) {
				guiStyle.active.background = instance.textures [text + "_active"];
			}

		} else {
			//there is no texture of that name so don't draw the string, but replace it with something related to the issue
			//for cleaner draw back
			textureText = "no texture";
		}
		//draw the GUI button
		bool pressed = GUI.Button (rect, textureText, guiStyle);
		//make sure that the GUI background is transparent. seems buggy
		GUI.backgroundColor = new Color (0, 0, 0, 0);
		// True only on the frame the button is released.
		return pressed;
	}

}
