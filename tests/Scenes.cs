using System;
using UnityEngine;

/// <summary>Builds the objects that the scripts look up by name and tag, as a scene would hold them.</summary>
static class Scenes
{
    public static GameObject Make(string name, string tag = null, float x = 0, float y = 0, float z = 0)
    {
        return LevelSelectScene.Make(name, x, y, z, tag);
    }

    public static T Add<T>(this GameObject go, Action<T> setup = null) where T : Component
    {
        return Host.Add(go, setup);
    }

    /// <summary>A main camera at the origin with ButtonAction, as in every scene.</summary>
    public static GameObject Camera()
    {
        GameObject cam = Make("Main Camera", "MainCamera", 0, 0, -500);
        cam.Add<Camera>();
        cam.Add<ButtonAction>();
        return cam;
    }

    /// <summary>Presses and releases at a world point seen by the camera at the origin.</summary>
    public static void TapWorld(float x, float y)
    {
        Host.Tap(x + Screen.width / 2f, y + Screen.height / 2f);
    }

    public static void Collide(GameObject body, GameObject other, float vx, float vy, float nx = 0, float ny = 1)
    {
        body.SendMessage("OnCollisionEnter2D", new Collision2D
        {
            gameObject = other,
            relativeVelocity = new Vector2(vx, vy),
            contacts = new[] { new ContactPoint2D(new Vector2(nx, ny)) }
        }, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The level's own objects: PrefabLevel, LevelSettings with three star slots, the wait screen and the score server.</summary>
    public static void Level(int level)
    {
        Host.Reset();
        Application.LoadLevel(level);
        Host.Frame();
        Make("PrefabLevel").Add<mainClass>();
        Make("LevelSettings").Add<levelSettings>(s => s.starsPosition = new[] { new Vector3(-50, 200), new Vector3(0, 200), new Vector3(50, 200) });
        GameObject wait = Make("waitScreen", "waitScreen", 0, -500);
        wait.Add<Animation>();
        wait.Add<waitScreen>();
        GameObject fb = Make("facebookBtn", "facebookBtn");
        fb.Add<HSController>();
        fb.Add<facrbookBtnScript>();
        Host.printed.Clear();
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }
}
