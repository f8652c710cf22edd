// Stand-in for the Unity Ads service: no ad network is reached. Showing an ad prints it, lists it
// in shown and reports it watched to the end.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static readonly List<string> shown = new List<string>();

        public static void Show(string placementId, ShowOptions showOptions)
        {
            shown.Add(placementId);
            Debug.Log("[ad] " + placementId + " watched");
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
