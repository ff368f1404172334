// Stand-in for the analytics service's client: each design event is kept and printed, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public static class GA
{
    public static readonly GA_API API = new GA_API();

    public class GA_API
    {
        public readonly GA_Design Design = new GA_Design();
    }

    public class GA_Design
    {
        public static readonly List<string> events = new List<string>();

        public void NewEvent(string eventName, float eventValue)
        {
            events.Add(eventName + " " + eventValue);
            Host.Print("GA event: " + eventName + " " + eventValue);
        }
    }
}
