// Stand-in for the iTween plug-in's path component: a named list of nodes placed in a scene.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public string pathName = string.Empty;
    public List<Vector3> nodes = new List<Vector3>();

    /// <summary>The nodes of the live path of that name, or null when there is none.</summary>
    public static Vector3[] GetPath(string requestedName)
    {
        foreach (iTweenPath path in Host.Live<iTweenPath>())
            if (path.pathName == requestedName) return path.nodes.ToArray();
        return null;
    }
}
