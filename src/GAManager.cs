using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// Sends the game's progression and design events to GameAnalytics.
/// </summary>
public class GAManager : MonoBehaviour
{
    public void LogProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
    {
        GameAnalytics.NewProgressionEvent(status, progression01, progression02, progression03, score);
    }

    public void LogDesignEvent(string eventName)
    {
        GameAnalytics.NewDesignEvent(eventName);
    }
}
