/*
 * Plays levels through the host commands and checks what each level sets up, its timer, its
 * checkpoints and targets, and the complete and crash screens with their stars, saved progress and
 * analytics events. Timing is checked by pairs of waits that bracket the expected moment, and
 * single-event checks use waits long enough for any repeat to appear.
 */
using GameAnalyticsSDK;
using Opsive.ThirdPersonController;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using State = GameManager.GameState;

/// <summary>A level from its start to its result screens.</summary>
public class LevelTests : GameTest
{
    [Fact]
    public void LevelStartActivatesOnlyItsLevelAndAppliesItsSettings()
    {
        Run("play 7");
        GameObject[] levels = Controller.levelsManager.gameLevels;
        // Levels are zero-based in the array, so "play 7" must leave only index 6 active.
        for (int i = 0; i < levels.Length; i++)
            Assert.Equal(i == 6, levels[i].activeSelf);
        Assert.Equal(600f, Controller.player.transform.position.x);
        Assert.True(Controller.player.GetComponent<RigidbodyCharacterController>().enabled);
        Assert.False(Controller.player.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(100f, Camera.main.farClipPlane);
        Assert.Equal(1, Controller.aiController.maxVehicles);
        Assert.True(Find<PedistrianSysHandler>().createPedistrians);
        Assert.True(Find<GameplayScript>().CameraListener.enabled);
        Assert.Contains("Start LevelStart Episode1 Level7 0", GameAnalytics.sent);
        // 9.9 and then 0.2 more seconds bracket a ten-second delay: the phone button is still
        // hidden at 9.9 and shown by 10.1.
        Run("wait 9.9");
        Assert.False(Notifications.phoneButton.activeSelf);
        Run("wait 0.2");
        Assert.True(Notifications.phoneButton.activeSelf);
    }

    [Fact]
    public void LevelMessageStartsTheCountdownAndClosesAfterTenSeconds()
    {
        Run("play 9", "click NotificationsHandler ShowLevelStartMessage", "wait 0.1");
        Assert.Equal("Follow The Arrow To Deliver The Package In Time.", Notifications.levelStartMessage.text);
        Assert.Equal("Destination", Controller.arrow.GetComponent<ArrowsHandler>().target.name);
        Assert.True(Notifications.Timer.activeSelf);
        // After the 0.1 second wait the two-minute countdown already reads one minute fifty-nine.
        Assert.Equal("1 : 59", Notifications.timetext.text);
        Assert.Equal(0.5f, Controller.tutorialManger.gameXP.fillAmount);
        Run("wait 10");
        Assert.False(Notifications.message.activeSelf);
        Assert.True(Notifications.instructionsButton.activeSelf);
        Run("click NotificationsHandler OnPressInstructionButton");
        Assert.True(Notifications.message.activeSelf);
    }

    [Fact]
    public void CountdownRunsOutOnceIntoTheCrashScreen()
    {
        Run("play 9", "click NotificationsHandler ShowLevelStartMessage");
        // With 0.05 seconds left the fail still takes between 4.5 and 5.5 seconds to arrive, hence
        // the two waits around it.
        Notifications.time = 0.05f;
        Run("wait 4.5");
        Assert.Equal(State.GAMEPLAY, Manager.GetCurrentGameState());
        Run("wait 1");
        Assert.Equal(State.CRASHED, Manager.GetCurrentGameState());
        Assert.Equal("Out of time!", ScreenOf<LevelCrashMenuLocalize>().reasonText.text);
        // Ten more seconds give any repeated fail time to be sent; Single then proves only one
        // was.
        Run("wait 10");
        Assert.Single(GameAnalytics.sent, e => e.StartsWith("Fail"));
    }

    [Fact]
    public void CountdownStopsOnLevelComplete()
    {
        Run("play 9", "click NotificationsHandler ShowLevelStartMessage");
        // Completing while 0.01 seconds are left, then waiting 6, shows that completion stops the
        // timer before it can fail the level.
        Notifications.time = 0.01f;
        Run("state LEVELCOMPLETE", "wait 6");
        Assert.Equal(State.LEVELCOMPLETE, Manager.GetCurrentGameState());
        Assert.False(Notifications.timeLevelStart);
        Assert.False(Notifications.Timer.activeSelf);
        Assert.DoesNotContain(GameAnalytics.sent, e => e.StartsWith("Fail"));
        // Completed two seconds after the countdown ran out: the pending fail is dropped.
        Run("play 9", "click NotificationsHandler ShowLevelStartMessage");
        Notifications.time = 2f;
        Run("enter Destination Player", "wait 8");
        Assert.Equal(State.LEVELCOMPLETE, Manager.GetCurrentGameState());
        Assert.DoesNotContain(GameAnalytics.sent, e => e.StartsWith("Fail"));
    }

    [Fact]
    public void FreeCoinsButtonShowsOneAdInTenSeconds()
    {
        // Two clicks in a row pay only once, because the second lands within the ten-second block.
        Run("click NotificationsHandler FreeCoins", "click NotificationsHandler FreeCoins");
        Assert.Equal(UnityAdsHelper.freeCoinsReward, UserPrefs.totalCoins);
        Assert.Equal(State.FREECOINS, Manager.GetCurrentGameState());
        // At 9.8 seconds the button is still blocked; after 0.3 more seconds (10.1 in all) it pays
        // a second time.
        Run("wait 9.8", "click NotificationsHandler FreeCoins");
        Assert.Equal(UnityAdsHelper.freeCoinsReward, UserPrefs.totalCoins);
        Run("wait 0.3", "click NotificationsHandler FreeCoins");
        Assert.Equal(2 * UnityAdsHelper.freeCoinsReward, UserPrefs.totalCoins);
    }

    [Fact]
    public void CheckpointLevelLeadsFromTheStartPointThroughTheCheckpointsToCompletion()
    {
        // Level 10 shows its message without a click within 51 seconds; the timer shows 1 : 40 but
        // is not running yet.
        Run("play 10", "wait 51");
        Assert.Equal("Grab a car and follow all the point to reach the destination", Notifications.levelStartMessage.text);
        Assert.Equal("1 : 40", Notifications.timetext.text);
        Assert.False(Notifications.timeLevelStart);
        Run("enter StartPoint Player");
        CheckPointsHandler checkPoints = Find<CheckPointsHandler>();
        ArrowsHandler arrow = Controller.arrow.GetComponent<ArrowsHandler>();
        Assert.True(checkPoints.checkPoints[0].activeSelf);
        Assert.Same(checkPoints.checkPoints[0].transform, arrow.target);
        // The countdown starts only once the player is in the car, which is then the player's
        // parent.
        Run("click GameControl GetInVehicle");
        Assert.Equal("Car", Controller.player.transform.parent.name);
        Assert.True(Notifications.timeLevelStart);
        // One entry per checkpoint; after the third the destination is shown and the arrow points
        // at it.
        Run("enter CheckPoints Car", "enter CheckPoints Car", "enter CheckPoints Car");
        Assert.True(Controller.currentDestination.activeSelf);
        Assert.Same(Controller.currentDestination.transform, arrow.target);
        // By 4 seconds the player is out of the car but the level is still in play; it completes
        // between 4 and 5.1 seconds.
        Run("enter Destination Car", "wait 4");
        Assert.True(Controller.player.transform.parent == null);
        Assert.Equal(State.GAMEPLAY, Manager.GetCurrentGameState());
        Run("wait 1.1");
        Assert.Equal(State.LEVELCOMPLETE, Manager.GetCurrentGameState());
    }

    [Fact]
    public void SnatchLevelRetargetsTheArrowAndStopsTheNpcsAtTheDestination()
    {
        Run("play 11", "click NotificationsHandler ShowLevelStartMessage");
        // The bike to rob is active from the start of level 11.
        Assert.True(Controller.bikeToRob.activeSelf);
        Run("enter StartPoint Player");
        Assert.Equal("Destination", Controller.arrow.GetComponent<ArrowsHandler>().target.name);
        // Entering the start point removes it from the scene.
        Assert.True(GameObject.Find("StartPoint") == null);
        Run("enter Destination Player", "wait 5.1");
        // Reaching the destination stops the first NPC's behaviour tree.
        Assert.False(Controller.tutorialManger.npcs[0].GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled);
        Assert.Equal(State.LEVELCOMPLETE, Manager.GetCurrentGameState());
    }

    [Fact]
    public void DrivingToTheDestinationOfLevelThirteenCompletesItOnce()
    {
        Run("play 13", "click GameControl GetInVehicle", "enter Destination Car", "wait 6");
        Assert.Equal(State.LEVELCOMPLETE, Manager.GetCurrentGameState());
        // Single means completion was reported once, though the car stays inside the destination
        // for 6 seconds.
        Assert.Single(GameAnalytics.sent, e => e.StartsWith("Complete LevelComplete"));
    }

    [Fact]
    public void FinishingLevelNineSavesItsStarsAndOpensTheCompleteScreen()
    {
        Run("play 9", "click NotificationsHandler ShowLevelStartMessage", "enter Destination Player", "wait 6");
        Assert.Equal(State.LEVELCOMPLETE, Manager.GetCurrentGameState());
        // Level 9 is stored at index 8; the saved string lists stars per level joined by commas.
        Assert.Equal(3, UserPrefs.starsAgainstLevel[8]);
        Assert.StartsWith("0,0,0,0,0,0,0,0,3,0", PlayerPrefs.GetString("starsAgainstLevel", ""));
        // The saved current level moves on to the next level.
        Assert.Equal(10, PlayerPrefs.GetInt("currentLevel", 0));
        Assert.True(ScreenOf<LevelCompleteMenuLocalize>().Star3Filled.activeSelf);
    }

    [Theory]
    [InlineData(100f, 3)]
    [InlineData(30f, 2)]
    [InlineData(10f, 1)]
    public void TimedLevelStarsFollowTheTimeLeft(float timeLeft, int stars)
    {
        Run("play 9", "click NotificationsHandler ShowLevelStartMessage");
        Notifications.time = timeLeft;
        // Calls completion directly, so the stars depend only on the time set just before.
        Find<GameplayScript>().levelComplete();
        Assert.Equal(stars, UserPrefs.starsAgainstLevel[8]);
    }

    [Fact]
    public void CompleteScreenShowsTheStarsAdvancesAndContinuesInPlace()
    {
        // Level 1 is untimed and still gets three stars, as the analytics event also records.
        Run("play 1");
        Find<GameplayScript>().levelComplete();
        Run("wait 0.1");
        LevelCompleteMenuLocalize screen = ScreenOf<LevelCompleteMenuLocalize>();
        Assert.True(screen.Star1Filled.activeSelf && screen.Star2Filled.activeSelf && screen.Star3Filled.activeSelf);
        Assert.True(screen.panel1.activeSelf);
        Assert.False(screen.lastLevelpanel.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("currentLevel", 0));
        Assert.Contains("Complete indoor LevelComplete Level1 3", GameAnalytics.sent);
        // Continue closes the pop-up and starts level 2 (index 1) with its tutorial panel.
        Run("click LevelCompleteMenuLocalize bttnContinueClicked");
        Assert.Equal(State.GAMEPLAY, Manager.GetCurrentGameState());
        Assert.True(Screen == null);
        Assert.True(Controller.levelsManager.gameLevels[1].activeSelf);
        Assert.True(Controller.tutorialManger.tutorialPanel.activeSelf);
    }

    [Fact]
    public void CompleteScreenRetryReloadsAndHomeGoesToTheMenus()
    {
        Run("play 3");
        Find<GameplayScript>().levelComplete();
        // Retry destroys the running gameplay object; after 1.1 seconds a new one exists.
        Run("wait 0.1", "click LevelCompleteMenuLocalize bttnRetry");
        GameplayScript before = Find<GameplayScript>();
        Run("wait 1.1");
        Assert.True(before == null);
        // Index 3 is level 4: as in the level-one test, completing level 3 has already moved the
        // current level on, so the reload shows the next level.
        Assert.True(Controller.levelsManager.gameLevels[3].activeSelf);
        Find<GameplayScript>().levelComplete();
        // Home loads the menus scene and puts the manager in the main menu state.
        Run("wait 0.1", "click LevelCompleteMenuLocalize bttnHomeClicked");
        Assert.Equal("MenusScene", Application.loadedLevelName);
        Assert.Equal(State.MAINMENU, Manager.GetCurrentGameState());
    }

    [Fact]
    public void LastLevelHasItsOwnPanelAndStaysTheLevel()
    {
        // The last level is index 23 of the 24.
        Run("play 24");
        Assert.True(Controller.levelsManager.gameLevels[23].activeSelf);
        Find<GameplayScript>().levelComplete();
        Run("wait 0.1");
        Assert.True(ScreenOf<LevelCompleteMenuLocalize>().lastLevelpanel.activeSelf);
        Assert.False(ScreenOf<LevelCompleteMenuLocalize>().panel1.activeSelf);
        Assert.Equal(3, UserPrefs.starsAgainstLevel[23]);
        // Completing the last level leaves the current level at 24 instead of moving past the end.
        Assert.Equal(24, UserPrefs.currentLevel);
    }

    [Fact]
    public void CrashScreenGivesTheReasonAndReviveReloadsAfterTheAd()
    {
        Run("play 5");
        Find<GameplayScript>().crashReason = 2;
        Find<GameplayScript>().levelFail();
        Run("wait 0.1");
        Assert.Equal(State.CRASHED, Manager.GetCurrentGameState());
        Assert.Equal("Enemy got away!", ScreenOf<LevelCrashMenuLocalize>().reasonText.text);
        // The crash hides the get-in-vehicle button and the HUD.
        Assert.False(Controller.gameControl.getInVehicle.activeSelf);
        Assert.False(Find<SubMenusManager>().hud.activeSelf);
        GameplayScript before = Find<GameplayScript>();
        // Revive shows a rewarded video, leaves the revive flag off and charges no coins.
        Run("click LevelCrashMenuLocalize btnRevive");
        Assert.Contains("rewardedVideo", Advertisement.shown);
        Assert.False(Manager.isRevive);
        Assert.Equal(0, UserPrefs.totalCoins);
        Run("wait 1.1");
        Assert.True(before == null);
        // After 1.1 seconds the gameplay object is replaced and level 5 (index 4) is active again.
        Assert.True(Controller.levelsManager.gameLevels[4].activeSelf);
    }
}
