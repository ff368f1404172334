// Stand-in for the 2D sprite plug-in (a renderer): sprites hold what the game sets on them (alpha,
// frame, tint, image; depth is the local z position) and draw nothing. An animation played ends one frame later and then
// calls onAnimationFinish with the sprite.
using System.Collections.Generic;
using UnityEngine;

public class OTObject : MonoBehaviour
{
    public delegate void ObjectDelegate(OTObject owner);

    public int collisionDepth;

    /// <summary>The sprite's distance from the camera plane: its local z position.</summary>
    public int depth
    {
        get { return Mathf.RoundToInt(transform.localPosition.z); }
        set { transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, value); }
    }

    public Vector2 position
    {
        get { return transform.position; }
        set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
    }
}

public class OTSprite : OTObject
{
    public float alpha = 1f;
    public string frameName = string.Empty;
    public int frameIndex;
    public Color tintColor = Color.white;
    public Texture image;
    public OTContainer spriteContainer;
}

public class OTAnimatingSprite : OTSprite
{
    public ObjectDelegate onAnimationFinish;
    public readonly List<string> played = new List<string>();
    int playingSince = -1;

    public void Play(string animationName) { Begin(animationName); }
    public void Play(int startFrame, int endFrame) { Begin("frames " + startFrame + "-" + endFrame); }
    public void PlayBackward(string animationName) { Begin(animationName + " backward"); }
    public void PlayOnceBackward(string animationName) { Begin(animationName + " once backward"); }

    void Begin(string animation)
    {
        played.Add(animation);
        playingSince = Time.frameCount;
    }

    void LateUpdate()
    {
        if (playingSince < 0 || playingSince == Time.frameCount) return;
        playingSince = -1;
        if (onAnimationFinish != null) onAnimationFinish(this);
    }
}

public class OTContainer : MonoBehaviour
{
    public string[] frames = new string[0];

    public int GetFrameIndex(string frameName) { return System.Array.IndexOf(frames, frameName); }
}
