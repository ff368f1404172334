// Stand-in for the iTween tweening plug-in: moves objects to a position or along a path, and scales
// them, over a time with an easing, looping or sending a message when done. Written from the calls
// the game makes; the tweens run in the engine stand-in's frames.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutSine, easeOutQuad }

    Vector3[] points;
    bool scaling, loop;
    float duration = 1f, elapsed;
    EaseType ease = EaseType.linear;
    string onComplete;
    GameObject onCompleteTarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Readies an object for tweens; a tween here needs nothing set up ahead.</summary>
    public static void Init(GameObject target) { }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t.points = args.ContainsKey("path") ? (Vector3[])args["path"] : new[] { target.transform.position, (Vector3)args["position"] };
        if (args.ContainsKey("time")) t.duration = (float)args["time"];
        if (args.ContainsKey("easetype")) t.ease = (EaseType)args["easetype"];
        t.loop = (args["looptype"] as string) == "loop";
        t.onComplete = args["oncomplete"] as string;
        t.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        iTween t = target.AddComponent<iTween>();
        t.scaling = true;
        t.points = new[] { target.transform.localScale, scale };
        t.duration = time;
    }

    float Eased(float t)
    {
        if (ease == EaseType.easeInOutSine) return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
        if (ease == EaseType.easeOutQuad) return t * (2f - t);
        return t;
    }

    /// <summary>The point at a share of the way along the nodes, measured by length.</summary>
    Vector3 Along(float share)
    {
        float total = 0f;
        for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
        float left = share * total;
        for (int i = 1; i < points.Length; i++)
        {
            float segment = Vector3.Distance(points[i - 1], points[i]);
            if (left <= segment && segment > 0) return Vector3.Lerp(points[i - 1], points[i], left / segment);
            left -= segment;
        }
        return points[points.Length - 1];
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float share = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
        Vector3 now = Along(Eased(share));
        if (scaling) transform.localScale = now;
        else transform.position = now;
        if (share < 1f) return;
        if (loop)
        {
            elapsed = 0f;
            return;
        }
        Destroy(this);
        if (onComplete != null) onCompleteTarget.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
    }
}
