/*
 * Builds the level-select scene as a tree of named objects. Make places an object with an optional
 * tag, and Button adds a 100-by-100 scale, a sprite framed by the button's own name, a box
 * collider and buttonScript. Build uses both for the camera, the tagged helpers, the decor, ten
 * level buttons and the navigation and shop buttons. The level buttons hang under Locations,
 * Location1 and Levels, and each has three star sprites under a stars child.
 */
using UnityEngine;

/// <summary>
/// Scene 0, the level select, with the objects that its scripts look up by name and tag. The engine
/// would load them from the scene file; here they are built in code with the game's own classes.
/// </summary>
public static class LevelSelectScene
{
    public static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (tag != null) go.tag = tag;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>A sprite with a collider that ButtonAction presses, 100 by 100 pixels.</summary>
    public static GameObject Button(string name, float x, float y)
    {
        GameObject button = Make(name, x, y);
        // The hit area comes from this scale, because the raycast multiplies the collider's unit
        // size by the transform's scale.
        button.transform.localScale = new Vector3(100, 100, 1);
        Host.Add<OTSprite>(button, s => s.frameName = name);
        button.AddComponent<BoxCollider>();
        button.AddComponent<buttonScript>();
        return button;
    }

    public static void Build()
    {
        GameObject camera = Make("Main Camera", 0, 0, -500, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<levelSelect>();
        camera.AddComponent<ButtonAction>();

        // The tag matters: Score, btnConfirmBuy and mainClass reach the HSController on this
        // object through FindWithTag.
        GameObject facebook = Make("facebookBtn", tag: "facebookBtn");
        facebook.AddComponent<HSController>();
        facebook.AddComponent<facrbookBtnScript>();
        Make("loading").AddComponent<inapppurchace>();
        GameObject wait = Make("waitScreen", 0, -1000, tag: "waitScreen");
        wait.AddComponent<Animation>();
        wait.AddComponent<waitScreen>();

        Make("shelf", 0, 420);
        Make("botomMenu", 0, -460);
        Make("Background").AddComponent<OTSprite>();
        Make("BackgroundBack").AddComponent<OTSprite>();
        Make("gate", 0, 250).AddComponent<OTSprite>();
        Make("GateText", 0, 250, -1).AddComponent<TextMesh>();
        // At z -20 and 600 by 500, this cover is nearer the camera than the level buttons at z 0,
        // so a tap over both hits the cover.
        GameObject cover = Make("closingLevels", 0, 0, -20);
        cover.transform.localScale = new Vector3(600, 500, 1);
        cover.AddComponent<OTSprite>();
        cover.AddComponent<BoxCollider>();
        Make("MoreLevels").AddComponent<OTSprite>();

        // The ten level buttons sit in the location child, which stays in place while Locations moves.
        GameObject locations = Make("Locations");
        GameObject location = Make("Location1");
        location.transform.parent = locations.transform;
        GameObject levels = Make("Levels");
        levels.transform.parent = location.transform;
        for (int i = 1; i <= 10; i++)
        {
            // A for loop shares one i across iterations, so this copy keeps each lambda's level
            // number even if the lambda runs later.
            int number = i;
            // The buttons form two rows of five, 120 apart: level 1 lands at (-240, 100), level 5
            // at (240, 100) and level 6 at (-240, -50).
            GameObject level = Button("level" + i, -240 + 120 * ((i - 1) % 5), 100 - 150 * ((i - 1) / 5));
            level.transform.parent = levels.transform;
            Host.Add<levelScript>(level, l => l.numberOfLevel = number);
            GameObject stars = Make("stars");
            stars.transform.parent = level.transform;
            foreach (string star in new[] { "star1", "star2", "star3" })
            {
                GameObject s = Make(star);
                s.transform.parent = stars.transform;
                s.AddComponent<OTSprite>();
            }
            stars.AddComponent<starsInLevelSelect>();
        }
        locations.AddComponent<Locations>();

        Button("nextLocation", 250, -380).AddComponent<NextLocation>();
        Button("prevLocation", -250, -380).AddComponent<NextLocation>();
        Button("btnCoin", -200, 500).AddComponent<btnCoin>();
        Button("btnCandy", 200, 500).AddComponent<btnCandy>();
    }
}
