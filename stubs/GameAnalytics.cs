// Stand-in for the GameAnalytics SDK: no analytics service is reached; each event is printed and
// listed in sent.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static readonly List<string> sent = new List<string>();

        static void Send(string description)
        {
            sent.Add(description);
            Debug.Log("[analytics] " + description);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
        {
            Send(status + " " + progression01 + " " + progression02 + " " + progression03 + " " + score);
        }

        public static void NewDesignEvent(string eventName) { Send(eventName); }
    }
}
