using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for scene 0, the level select. It builds the scene, runs frames,
/// feeds a short series of taps and prints what the screen shows and the save data that changed.
/// Everything printed comes from the game's scripts.
/// </summary>
public static class Program
{
    static string lastSave = string.Empty;

    public static void Main()
    {
        Host.Reset();
        Host.sceneBuilder = level => { if (level == 0) LevelSelectScene.Build(); };
        Application.LoadLevel(0);
        Host.Frames(40);
        Show("Level select");

        TapButton("nextLocation");
        Show("Next location");
        TapButton("prevLocation");
        Show("Previous location");

        TapButton("btnCoin");
        Host.Frames(30);
        Show("Coin shop");
        Click("Ok!");
        Show("Coin shop closed");

        TapButton("btnCandy");
        Host.Frames(30);
        Show("Candy shop");
        Host.Click(Host.Shown.First(d => d.kind == "Button").rect);
        Host.Frames(12);
        Show("Candy offer chosen");
        ClickPopupButton(1);
        Host.Frames(12);
        Show("Confirmation answered", true);
        if (GameObject.FindWithTag("smallPopup") != null)
        {
            ClickPopupButton(0);
            Show("Second confirmation closed");
        }
        Click("Ok!");
        Show("Candy shop closed");

        TapButton("level1");
        Show("Level 1 tapped");
        Host.Frames(20);
    }

    public static void TapButton(string name)
    {
        Vector3 p = GameObject.Find(name).transform.position;
        Host.Tap(p.x + Screen.width / 2f, p.y + Screen.height / 2f);
        Host.Frame();
    }

    /// <summary>Clicks the button under a label that OnGUI drew.</summary>
    public static void Click(string label)
    {
        Host.Click(Host.Shown.Last(d => d.text == label).rect);
        Host.Frame();
    }

    /// <summary>Clicks the n-th button of the confirmation popup (0 is Cancel, 1 is the confirm button).</summary>
    public static void ClickPopupButton(int n)
    {
        int text = Host.Shown.ToList().FindLastIndex(d => d.kind == "TextArea");
        Host.Click(Host.Shown.Skip(text).Where(d => d.kind == "Button").ElementAt(n).rect);
        Host.Frame();
    }

    static void Show(string step, bool showSave = false)
    {
        Console.WriteLine();
        Console.WriteLine("== " + step);
        Console.WriteLine("location: " + GameObject.Find("Locations").transform.GetChild(0).name
            + ", gate: \"" + GameObject.Find("GateText").GetComponent<TextMesh>().text + "\""
            + ", prev " + (GameObject.Find("prevLocation").GetComponent<OTSprite>().alpha > 0 ? "shown" : "hidden")
            + ", next " + (GameObject.Find("nextLocation").GetComponent<OTSprite>().alpha > 0 ? "shown" : "hidden"));
        string[] texts = Host.Shown.Where(d => d.kind != "Texture" && d.text != string.Empty).Select(d => d.ToString()).ToArray();
        if (texts.Length > 0) Console.WriteLine("screen: " + string.Join(", ", texts));
        string save = Score.Instance._json.ToString();
        if (save != lastSave || showSave) Console.WriteLine("save data" + (save == lastSave ? " (unchanged): " : ": ") + save);
        lastSave = save;
    }
}
