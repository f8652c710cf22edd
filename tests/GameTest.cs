/*
 * Base class for the xUnit tests: each test gets a fresh prefs file and reset static game state,
 * then drives the game by text commands and reads results through a few shortcuts. Parallel test
 * runs are turned off because every test shares the same static state.
 */
using System;
using System.IO;
using Billing;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh, as the host does, with its prefs in a new temporary file.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        // A new GUID per test keeps earlier runs' saved values out of this one; this is set before
        // anything else runs.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid() + ".prefs"));
        // Static fields outlive a test, so each one read by the tests is put back to its starting
        // value here.
        UserPrefs.currentLevel = 1;
        UserPrefs.currentEpisode = 1;
        UserPrefs.starsAgainstLevel = new int[24];
        UserPrefs.totalCoins = 0;
        UserPrefs.isSound = true;
        UserPrefs.isAudioDisabled = false;
        UserPrefs.accelerometerFactor = 0;
        UserPrefs.unlockedEpisodeNumber = 1;
        UserPrefs.currentFontEpisode = 0;
        UserPrefs.RateUsNeverClicked = false;
        AudioListener.volume = 1;
        GameControl.carTimeStarter = false;
        UnityAdsHelper.isRewardedAd = false;
        GameAnalytics.sent.Clear();
        Advertisement.shown.Clear();
        AppStore.asked.Clear();
        Gizmos.drawn.Clear();
        // Starts the game only after the state above is reset, so startup sees clean values.
        GameScenes.Start();
    }

    protected static void Run(params string[] commands)
    {
        // Commands run strictly in order, so a "wait" delays only the commands after it.
        foreach (string command in commands)
            GameHost.Execute(command);
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        // Returns null when no such object exists, which several tests rely on to check that
        // something was destroyed.
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static GameManager Manager { get { return SingeltonBase<GameManager>.Instance; } }
    protected static GamePlayController Controller { get { return SingeltonBase<GamePlayController>.Instance; } }
    protected static NotificationsHandler Notifications { get { return Find<NotificationsHandler>(); } }
    /// <summary>
    /// Null when no pop-up is open.
    /// </summary>
    protected static GameObject Screen { get { return Manager.currentPopUp; } }

    protected static T ScreenOf<T>() where T : Component
    {
        // Assumes a pop-up is open; it reads the component from whatever pop-up is current.
        return Manager.currentPopUp.GetComponent<T>();
    }
}
