/*
 * Keeps the current and previous game state and acts on each change. For a state in the screens
 * table, changing state destroys the open pop-up and opens that screen from Resources in its
 * place. GAMEPLAY only closes the pop-up, GAMEPLAYEXIT loads the menus scene and SHOWAD shows a
 * video ad. The sound overload changes listener volume to mute or unmute, and plays other sounds
 * only while sound is on; the combined overload plays the sound before changing state. Coins and
 * countdown time are changed through UserPrefs and the gameplay script.
 */
using System.Collections.Generic;
using UnityEngine;
using Billing;

/// <summary>
/// Holds the game state and plays the state sounds. Entering a state that has a screen replaces
/// the open pop-up with that screen from Resources "MenusNew/"; it is kept across scene loads.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
    public enum GameState
    {
        MAINMENU, VEHICLESELECTIONMENU, EPISODEMENU, MODESELECTIONMENU, STORE, LOADING, GAMEPLAY,
        GAMEPLAYEXIT, SHOWAD, FREECOINS, RATEUS, LEVELSETTINGS, LEVELSKIP, TIMEOVER, LEVELCOMPLETE,
        CRASHED, LEVELOUTOFTIME, PAUSE, LEVELBUYCOIN, LEVELOUTOFCOINS, LEVELENJOY, NEWVEHICLEUNLOCKED,
        NEWEPISODEUNLOCKED
    }

    public enum SoundState { BUTTONCLICKSOUND, APPLAUSESOUND, LEVELSUCCESSSOUND, LEVELFAILSOUND, MUTESOUND, UNMUTESOUND }

    /// <summary>
    /// States missing from this table open no screen; only GAMEPLAY, GAMEPLAYEXIT and SHOWAD have
    /// actions of their own.
    /// </summary>
    static readonly Dictionary<GameState, string> screens = new Dictionary<GameState, string>
    {
        { GameState.LEVELCOMPLETE, "LevelComplete" }, { GameState.CRASHED, "LevelCrash" },
        { GameState.LEVELOUTOFTIME, "OutOfTime" }, { GameState.PAUSE, "PauseMenu" },
        { GameState.LEVELBUYCOIN, "LevelBuyCoin" }, { GameState.LEVELOUTOFCOINS, "LevelOutOfCoins" },
        { GameState.LEVELENJOY, "LevelEnjoy" }, { GameState.NEWVEHICLEUNLOCKED, "NewVehicleUnlocked" },
        { GameState.NEWEPISODEUNLOCKED, "NewEpisodeUnlocked" }
    };

    public GameplayScript gameplayScript;
    public bool isRevive;
    public GameObject currentPopUp;
    GameState currentState, previousState;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void ChangeState(GameState state)
    {
        // The previous state is recorded even when the new state equals the current one.
        previousState = currentState;
        currentState = state;
        if (screens.ContainsKey(state))
        {
            // The open pop-up is destroyed before its replacement is created, so one pop-up at
            // most stays referenced.
            Destroy(currentPopUp);
            currentPopUp = Instantiate(Resources.Load("MenusNew/" + screens[state])) as GameObject;
        }
        else if (state == GameState.GAMEPLAY)
            Destroy(currentPopUp);
        else if (state == GameState.GAMEPLAYEXIT)
            Application.LoadLevel("MenusScene");
        else if (state == GameState.SHOWAD)
            UnityAdsHelper.ShowAd("video");
    }

    public void ChangeState(SoundState sound)
    {
        if (sound == SoundState.MUTESOUND)
            AudioListener.volume = 0;
        else if (sound == SoundState.UNMUTESOUND)
            AudioListener.volume = 1;
        else if (UserPrefs.isSound)
            SingeltonBase<SoundManager>.Instance.PlaySound(sound);
    }

    public void ChangeState(SoundState sound, GameState state)
    {
        ChangeState(sound);
        ChangeState(state);
    }

    public GameState GetPreviousGameState()
    {
        return previousState;
    }

    public GameState GetCurrentGameState()
    {
        return currentState;
    }

    /// <summary>
    /// Sets the state without recording the previous one or opening any screen.
    /// </summary>
    public void SetCurrentGameState(GameState state)
    {
        currentState = state;
    }

    public void SubtractCoins(int coins)
    {
        UserPrefs.totalCoins -= coins;
    }

    /// <summary>Adds seconds to the level countdown.</summary>
    public void AddTime(int seconds)
    {
        // Needs gameplayScript assigned; the seconds go onto its notification handler's countdown.
        gameplayScript.notificationHandle.time += seconds;
    }

    /// <summary>Buys a coin pack from the store; a paid pack, e.g. "...5000coins", credits its coins.</summary>
    public void PurchasePackage(string productId)
    {
        if (AppStore.Purchase(productId))
        {
            // The pack's coins come from the text after the last dot: "pack.5000coins" gives
            // "5000coins", then "5000", so 5000 coins are added and saved.
            UserPrefs.totalCoins += int.Parse(productId.Substring(productId.LastIndexOf('.') + 1).Replace("coins", ""));
            UserPrefs.Save();
        }
    }
}
