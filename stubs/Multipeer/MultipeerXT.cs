// Stand-in for the iOS peer-to-peer plug-in (a device): starts are kept and printed, nothing is advertised.
using System.Collections.Generic;
using UnityEngine;

namespace U3DXT.iOS.Multipeer
{
    public static class MultipeerXT
    {
        public static readonly List<string> started = new List<string>();

        public static void StartAdvertiserAssistant(string displayName, string serviceType) { Record("advertiser", displayName, serviceType); }
        public static void ShowBrowser(string displayName, string serviceType) { Record("browser", displayName, serviceType); }

        static void Record(string what, string displayName, string serviceType)
        {
            started.Add(what + " " + displayName + " " + serviceType);
            Host.Print("Multipeer " + what + " started as " + displayName + " for " + serviceType);
        }
    }
}
