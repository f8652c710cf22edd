/*
 * Opens each pop-up through the host commands, presses its buttons and checks which state and
 * screen follow, what coins and time change, and which objects are removed. Several tests reach
 * the same pop-up from different screens to show that its buttons route back by the state it was
 * opened from.
 */
using System.Linq;
using Billing;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

/// <summary>The pop-ups and where their buttons lead.</summary>
public class PopupTests : GameTest
{
    [Fact]
    public void OutOfTimePopupSellsTimeForCoinsWithTheSoundOffWhileOpen()
    {
        Run("play 9", "click NotificationsHandler ShowLevelStartMessage");
        UserPrefs.totalCoins = 400;
        // Opening the out-of-time pop-up turns the sound off for as long as it stays open.
        Run("click GameplayScript OutofTime");
        Assert.Equal(State.LEVELOUTOFTIME, Manager.GetCurrentGameState());
        Assert.False(UserPrefs.isSound);
        float time = Notifications.time;
        // 400 coins fall to 100, so this buy costs 300 coins and adds more than 49 seconds.
        Run("click OutOfTimeEventListner btnFuel50Clicked");
        Assert.Equal(100, UserPrefs.totalCoins);
        Assert.True(Notifications.time > time + 49f);
        // Closing the pop-up by buying turns the sound back on and returns to gameplay.
        Assert.True(UserPrefs.isSound);
        Assert.True(Screen == null);
        Assert.Equal(State.GAMEPLAY, Manager.GetCurrentGameState());
    }

    [Fact]
    public void TimeIsBoughtAtTheExactPriceAndElseTheStoreIsAskedAndPaysNothing()
    {
        Run("play 9", "click NotificationsHandler ShowLevelStartMessage", "click GameplayScript OutofTime");
        UserPrefs.totalCoins = 150;
        // 150 coins are exactly enough for this buy and leave zero.
        Run("click OutOfTimeEventListner btnFuel25Clicked");
        Assert.Equal(0, UserPrefs.totalCoins);
        // With no coins the larger buy asks the store for a coin pack, pays nothing and leaves the
        // pop-up open.
        Run("click GameplayScript OutofTime", "click OutOfTimeEventListner btnFuel75Clicked");
        Assert.Equal("com.brilaro.driving.academy.reloaded.5000coins", AppStore.asked.Last());
        Assert.Equal(0, UserPrefs.totalCoins);
        Assert.Equal(State.LEVELOUTOFTIME, Manager.GetCurrentGameState());
        // Once the next purchase is approved, the same button adds 5000 coins, which are saved to
        // the prefs.
        AppStore.ApproveNextPurchaseForTest();
        Run("click OutOfTimeEventListner btnFuel75Clicked");
        Assert.Equal(5000, PlayerPrefs.GetInt("totalCoins", 0));
    }

    [Fact]
    public void PauseMenuResumesRestartsAndQuits()
    {
        // Pausing hides the HUD and resuming shows it again.
        Run("play 2", "state PAUSE");
        Assert.False(Find<SubMenusManager>().hud.activeSelf);
        Run("click PauseMenuEventListner onClickResume");
        Assert.Equal(State.GAMEPLAY, Manager.GetCurrentGameState());
        Assert.True(Find<SubMenusManager>().hud.activeSelf);
        // Restart reloads the scene: 1.1 seconds later the old gameplay object is gone.
        Run("state PAUSE", "click PauseMenuEventListner onClickRestart");
        GameplayScript before = Find<GameplayScript>();
        Run("wait 1.1");
        Assert.True(before == null);
        Run("state PAUSE", "click PauseMenuEventListner ShowSettings");
        Assert.Equal(State.LEVELSETTINGS, Manager.GetCurrentGameState());
        // Quit from the settings state still goes to the menus scene and main menu.
        Run("click PauseMenuEventListner onClickQuit");
        Assert.Equal("MenusScene", Application.loadedLevelName);
        Assert.Equal(State.MAINMENU, Manager.GetCurrentGameState());
    }

    [Fact]
    public void PauseMenuTogglesTheSoundAndMarksTheControlScheme()
    {
        // Set before the pause menu opens, so it marks tilt as the chosen scheme with the "-p"
        // sprite.
        UserPrefs.accelerometerFactor = 1;
        Run("state PAUSE");
        PauseMenuEventListner pause = ScreenOf<PauseMenuEventListner>();
        Assert.Equal("sound1-on", pause.soundBtn.GetComponentInChildren<UISprite>().spriteName);
        Assert.Equal("tilt-p", pause.tiltControl.GetComponentInChildren<UISprite>().spriteName);
        // Each toggle switches the listener volume between 0 and 1, and the sprite with it.
        Run("click PauseMenuEventListner ToggleSound");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("sound1-off", pause.soundBtn.GetComponentInChildren<UISprite>().spriteName);
        Run("click PauseMenuEventListner ToggleSound");
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(UserPrefs.isSound);
        // Choosing touch moves the "-p" sprite from tilt to touch and leaves the other two plain.
        Run("click PauseMenuEventListner ChangeControlToTouch");
        Assert.Equal(new[] { "steering", "tilt", "touch-p" },
            new[] { pause.steerControl, pause.tiltControl, pause.touchControl }.Select(c => c.GetComponentInChildren<UISprite>().spriteName));
    }

    [Fact]
    public void BuyCoinsYesOpensTheStoreByWayOfTheCrashScreenAndNoGoesBack()
    {
        Run("play 5");
        Find<GameplayScript>().levelFail();
        // No on the buy-coin pop-up returns to the crash screen it was opened over.
        Run("wait 0.1", "state LEVELBUYCOIN", "click LevelBuyCoinListener NoBtnOnBuyCoin");
        Assert.Equal(State.CRASHED, Manager.GetCurrentGameState());
        // Yes opens the store, keeps the crash screen as the current pop-up and as the previous
        // state, and removes the buy-coin pop-up.
        Run("state LEVELBUYCOIN", "click LevelBuyCoinListener YesBtnOnBuyCoinClicked");
        Assert.Equal(State.STORE, Manager.GetCurrentGameState());
        Assert.Equal(State.CRASHED, Manager.GetPreviousGameState());
        Assert.NotNull(ScreenOf<LevelCrashMenuLocalize>());
        Assert.True(GameObject.FindGameObjectWithTag("LevelBuyCoin") == null);
    }

    [Fact]
    public void StorePopupsRouteByTheMenuTheyWereOpenedFrom()
    {
        // Opened from the episode menu, Yes removes both the episode menu and the buy-coin pop-up.
        Run("load MenusScene", "state EPISODEMENU", "state LEVELBUYCOIN", "click LevelBuyCoinListener YesBtnOnBuyCoinClicked");
        Assert.True(GameObject.FindGameObjectWithTag("EpisodeMenu") == null);
        Assert.True(GameObject.FindGameObjectWithTag("LevelBuyCoin") == null);
        Assert.Equal(State.STORE, Manager.GetCurrentGameState());
        Assert.Equal(State.EPISODEMENU, Manager.GetPreviousGameState());
        // From vehicle selection, the store button keeps both the vehicle selection menu and the
        // out-of-coins pop-up.
        Run("state VEHICLESELECTIONMENU", "state LEVELOUTOFCOINS", "click LevelOutOfCoins StoreButton");
        Assert.NotNull(GameObject.FindGameObjectWithTag("VehicleSelectionMenu"));
        Assert.NotNull(Find<LevelOutOfCoins>());
        Assert.Equal(State.VEHICLESELECTIONMENU, Manager.GetPreviousGameState());
        // From mode selection, the same button removes the out-of-coins pop-up.
        Run("state MODESELECTIONMENU", "state LEVELOUTOFCOINS", "click LevelOutOfCoins StoreButton");
        Assert.True(Find<LevelOutOfCoins>() == null);
    }

    [Fact]
    public void OutOfCoinsPopupGoesBackGivesFreeCoinsOpensTheStoreAndGoesHome()
    {
        // During gameplay, No closes the pop-up and returns to play.
        Run("play 3", "state LEVELOUTOFCOINS", "click LevelOutOfCoins No");
        Assert.Equal(State.GAMEPLAY, Manager.GetCurrentGameState());
        Assert.True(Find<LevelOutOfCoins>() == null);
        // Free coins pays the usual free-coin reward once.
        Run("state LEVELOUTOFCOINS", "click LevelOutOfCoins FreeCoins");
        Assert.Equal(UnityAdsHelper.freeCoinsReward, UserPrefs.totalCoins);
        Run("state LEVELOUTOFCOINS", "click LevelOutOfCoins StoreButton");
        Assert.Equal(State.STORE, Manager.GetCurrentGameState());
        Run("state LEVELOUTOFCOINS", "click LevelOutOfCoins HomeButton");
        Assert.Equal("MenusScene", Application.loadedLevelName);
    }

    [Fact]
    public void EnjoyPromptRatesOrIsNeverAskedAgain()
    {
        // The enjoy prompt hides the HUD while it is open.
        Run("play 3", "state LEVELENJOY");
        Assert.False(Find<SubMenusManager>().hud.activeSelf);
        // No records that the player never wants to be asked again and goes back to play.
        Run("click LevelEnjoyMenuEventListner onClickNo");
        Assert.True(UserPrefs.RateUsNeverClicked);
        Assert.Equal(State.GAMEPLAY, Manager.GetCurrentGameState());
        // Yes goes on to the rate-us state.
        Run("state LEVELENJOY", "click LevelEnjoyMenuEventListner onClickYes");
        Assert.Equal(State.RATEUS, Manager.GetCurrentGameState());
    }

    [Fact]
    public void NewEpisodeNoticeUnlocksTheEpisodeInTheCarousel()
    {
        // The episode in the notice comes from this field, so episode 2 is the one unlocked and
        // saved.
        UserPrefs.currentFontEpisode = 2;
        Run("state NEWEPISODEUNLOCKED", "click NewEpisodeUnlocked LevelUnlockedOk");
        Assert.Equal(2, PlayerPrefs.GetInt("unlockedEpisodeNumber", 0));
        // Overlays are per episode: the first two are unlocked and the third stays locked.
        Assert.Equal(new[] { false, false, true }, Find<CarouselEventListenerNew>().lockOverlays.Select(o => o.activeSelf));
    }

    [Fact]
    public void NewVehicleNoticeCrossGoesBackAndCloses()
    {
        // The cross goes back to the store it was opened over and removes the notice.
        Run("state STORE", "state NEWVEHICLEUNLOCKED", "click NewVehicleUnlockedListner OnClickCross");
        Assert.Equal(State.STORE, Manager.GetCurrentGameState());
        Assert.True(Find<NewVehicleUnlockedListner>() == null);
    }
}
