// Stand-in for the social network SDK: an app request is kept and printed, nothing is sent, and the
// answer says it was sent.
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class FBResult
{
    public string Error;
    public string Text;
}

public static class FB
{
    public static readonly List<string> requests = new List<string>();

    public static void AppRequest(string message, string title, Action<FBResult> callback)
    {
        requests.Add(title + ": " + message);
        Host.Print("FB request \"" + title + "\": " + message);
        FBResult answer = new FBResult { Text = "{\"request\":\"" + requests.Count + "\"}" };
        Host.Print("FB answer: " + answer.Text);
        callback(answer);
    }
}
