/*
 * Drives the pause menu: the HUD is hidden while it exists, and the sound and control buttons show
 * the saved prefs through sprite names. Picking a control scheme writes
 * UserPrefs.accelerometerFactor (0 steering, 1 tilt, 2 touch) and redraws the three control
 * buttons. The leave handlers reset time scale to 1 and drive GameManager's state. Restart goes to
 * LOADING and spawns a loading screen, resume returns to GAMEPLAY, and quit and exit pass through
 * GAMEPLAYEXIT to MAINMENU. These four also clear isAudioDisabled and turn sound back on.
 */
using UnityEngine;

public class PauseMenuEventListner : MonoBehaviour
{

    #region Members
    /// <summary>
    /// Each button must carry a UISprite on itself or a child, since the handlers below look it up
    /// with GetComponentInChildren.
    /// </summary>
    public GameObject soundBtn,touchControl,steerControl,tiltControl;
    #endregion

    #region Unity Event Methods

    /// <summary>
    /// Called when the game loads
    /// </summary>
    void Start()
    {
        // Hidden here and shown again in OnDestroy, so the HUD's visibility follows this menu's
        // lifetime.
        SingeltonBase<SubMenusManager>.Instance.DisableHud();
        SetSoundButtonState();
        InitializeControls();
    }

    void OnDestroy()
    {
        SingeltonBase<SubMenusManager>.Instance.EnableHud();
    }

    #endregion

    #region Public Methods


    public void ChangeControlToSteer()
    {
        // The scheme is only set in UserPrefs here; it is stored when a later UserPrefs.Save runs,
        // as in onClickRestart or onClickResume.
        UserPrefs.accelerometerFactor = 0;
        InitializeControls();
    }
    public void ChangeControlToTilt()
    {
        UserPrefs.accelerometerFactor = 1;
        InitializeControls();
    }
    public void ChangeControlToTouch()
    {
        UserPrefs.accelerometerFactor = 2;
        InitializeControls();
    }

    public void ToggleSound()
    {
        // Muting sends MUTESOUND, enables the button's UIPlaySound and shows sound1-off; unmuting
        // does the opposite. The new value is saved at once, so SetSoundButtonState shows it the
        // next time the menu opens.
        if (UserPrefs.isSound == true)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
                soundBtn.GetComponent<UIPlaySound>().enabled = true;
                UserPrefs.isSound = false;
                soundBtn.GetComponentInChildren<UISprite>().spriteName = "sound1-off";

        }
        else
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
                UserPrefs.isSound = true;
                soundBtn.GetComponent<UIPlaySound>().enabled = false;
                soundBtn.GetComponentInChildren<UISprite>().spriteName = "sound1-on";
        }
        UserPrefs.Save();
    }


    private void SetSoundButtonState()
    {
        // Only updates the sprite; it changes no audio state.
        if (UserPrefs.isSound)
        {
            soundBtn.GetComponentInChildren<UISprite>().spriteName = "sound1-on";
        }
        else
        {
            soundBtn.GetComponentInChildren<UISprite>().spriteName = "sound1-off";
        }
    }

    public void InitializeControls()
    {
        // The chosen scheme gets its "-p" sprite and the other two their plain ones; for example,
        // factor 2 shows touch-p, steering and tilt. Values outside 0 to 2 leave all three sprites
        // as they were.
        if(UserPrefs.accelerometerFactor==0)
        {
            steerControl.GetComponentInChildren<UISprite>().spriteName = "steering-p";
            tiltControl.GetComponentInChildren<UISprite>().spriteName="tilt";
            touchControl.GetComponentInChildren<UISprite>().spriteName="touch";
        }
        else if(UserPrefs.accelerometerFactor==1)
        {
            tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt-p";
            touchControl.GetComponentInChildren<UISprite>().spriteName="touch";
            steerControl.GetComponentInChildren<UISprite>().spriteName="steering";
        }
        else if(UserPrefs.accelerometerFactor==2)
        {
            touchControl.GetComponentInChildren<UISprite>().spriteName = "touch-p";
            steerControl.GetComponentInChildren<UISprite>().spriteName = "steering";
            tiltControl.GetComponentInChildren<UISprite>().spriteName="tilt";
        }
    }

    public void onClickRestart()
    {
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
                UserPrefs.Save();
                Time.timeScale = 1f;
                Resources.UnloadUnusedAssets();
                SingeltonBase<SubMenusManager>.Instance.DestroyHud();
                Resources.UnloadUnusedAssets();
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
                // If audio had been disabled, sound is turned back on and the flag cleared as the
                // menu leaves.
                if (UserPrefs.isAudioDisabled)
                {
                    UserPrefs.isSound = true;
                    UserPrefs.isAudioDisabled = false;
                }
				// The loading screen is spawned from the Resources prefab at MenusNew/Loading
				// rather than by starting a scene-load coroutine here.
				Instantiate(Resources.Load("MenusNew/Loading"));
    }

    public void onClickResume()
    {
                // Resume skips the ad state and HUD teardown; it restarts the gameplay background
                // sound and returns GameManager to GAMEPLAY.
                UserPrefs.Save();
                Time.timeScale = 1f;
                SingeltonBase<SoundManager>.Instance.GamePlayBgSound();
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
                if (UserPrefs.isAudioDisabled)
                {
                    UserPrefs.isSound = true;
                    UserPrefs.isAudioDisabled = false;
                }
    }
    public void ShowSettings()
    {
        // Logs a design event before switching to the LEVELSETTINGS state.
        SingeltonBase<GAManager>.Instance.LogDesignEvent("PauseMenu:Settings");
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);
    }
    public void onClickQuit()
    {
                // The vehicle engine source is set to volume 0, and GAMEPLAYEXIT is set before the
                // move to MAINMENU.
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
                Time.timeScale = 1f;
                SingeltonBase<SoundManager>.Instance.vehicleEngineSoundSource.volume = 0f;
                Resources.UnloadUnusedAssets();
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
                if (UserPrefs.isAudioDisabled)
                {
                    UserPrefs.isSound = true;
                    UserPrefs.isAudioDisabled = false;
                }
    }
    public void onClickExit()
    {
                // Runs the same steps as onClickQuit.
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
                Time.timeScale = 1f;
                SingeltonBase<SoundManager>.Instance.vehicleEngineSoundSource.volume = 0f;
                Resources.UnloadUnusedAssets();
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
                if (UserPrefs.isAudioDisabled)
                {
                    UserPrefs.isSound = true;
                    UserPrefs.isAudioDisabled = false;
                }
    }
    #endregion
}
