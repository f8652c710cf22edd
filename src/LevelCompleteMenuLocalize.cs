/*
 * Drives the level-complete screen, which is set up once in Start and then handles the continue,
 * home and retry buttons. Start picks the panel, lights one to three stars from the saved star
 * arrays, logs the finish, advances the shared level counter, hides the HUD and saves. The advance
 * in Start matters to the handlers: from then on UserPrefs.currentLevel holds the next level,
 * which bttnContinueClicked then activates and checks for tutorials. Home and retry both request
 * an ad state first, then tear down the HUD and leave gameplay.
 */
using UnityEngine;

public class LevelCompleteMenuLocalize : MonoBehaviour {

    public UILabel timeBonusCash;
    public UILabel totalCash;
    public UILabel penalties;
    public UILabel levelBonus;
    public UILabel timeBonus;
    public UILabel starBonus;

    /// <summary>
    /// homeBtn1 and homebtn2 differ only in capitalisation.
    /// </summary>
    public GameObject nextBtn, homeBtn1, homebtn2;
    public GameObject panel1, lastLevelpanel;
    public GameObject Star1Filled, Star2Filled, Star3Filled;

    bool isSoundChanged = false;
    private void Start()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.APPLAUSESOUND);
        // Level 24 is treated as the final level. It gets its own panel, and Start does not
        // advance the counter past it.
        if (UserPrefs.currentLevel == 24)
        {
            lastLevelpanel.SetActive(true);
            panel1.SetActive(false);
        }
        else
        {
            panel1.SetActive(true);
            lastLevelpanel.SetActive(false);
        }

        // Episode 1 reads starsAgainstLevel and episode 2 reads starsAgainstLevel1, both at index
        // currentLevel - 1. For level 5 that is index 4. Any other episode number leaves the star
        // objects as they are in the scene.
        if (UserPrefs.currentEpisode == 1)
        {
            if (UserPrefs.starsAgainstLevel[UserPrefs.currentLevel - 1] == 3)
            {
                Star1Filled.SetActive(true);
                Star2Filled.SetActive(true);
                Star3Filled.SetActive(true);
            }
            else if (UserPrefs.starsAgainstLevel[UserPrefs.currentLevel - 1] == 2)
            {
                Star1Filled.SetActive(true);
                Star2Filled.SetActive(true);
                Star3Filled.SetActive(false);
            }
            else if (UserPrefs.starsAgainstLevel[UserPrefs.currentLevel - 1] == 1)
            {
                Star1Filled.SetActive(true);
                Star2Filled.SetActive(false);
                Star3Filled.SetActive(false);
            }
            else
            {
                // A star count of 0, or anything other than 1 to 3, shows no filled stars.
                Star1Filled.SetActive(false);
                Star2Filled.SetActive(false);
                Star3Filled.SetActive(false);
            }
        }
        else if (UserPrefs.currentEpisode == 2)
        {
            if (UserPrefs.starsAgainstLevel1[UserPrefs.currentLevel - 1] == 3)
            {
                Star1Filled.SetActive(true);
                Star2Filled.SetActive(true);
                Star3Filled.SetActive(true);
            }
            else if (UserPrefs.starsAgainstLevel1[UserPrefs.currentLevel - 1] == 2)
            {
                Star1Filled.SetActive(true);
                Star2Filled.SetActive(true);
                Star3Filled.SetActive(false);
            }
            else if (UserPrefs.starsAgainstLevel1[UserPrefs.currentLevel - 1] == 1)
            {
                Star1Filled.SetActive(true);
                Star2Filled.SetActive(false);
                Star3Filled.SetActive(false);
            }
            else
            {
                Star1Filled.SetActive(false);
                Star2Filled.SetActive(false);
                Star3Filled.SetActive(false);
            }
        }

        // Track Game Analytics Progression Event for the level just finished
        SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "indoor", "LevelComplete", "Level" + UserPrefs.currentLevel, UserPrefs.starsAgainstLevel[UserPrefs.currentLevel - 1]);

        // This runs after the stars and the analytics call, because those need the level just
        // finished. For example, finishing level 7 sets the counter to 8, while level 24 stays at
        // 24.
        if (UserPrefs.currentLevel != 24)
            UserPrefs.currentLevel++;
        
        SingeltonBase<SubMenusManager>.Instance.DisableHud();
        // Saving here stores the advanced level counter before any button is pressed.
        UserPrefs.Save();
    }

    public void bttnContinueClicked()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        // Camera control and player input are re-enabled, because gameplay resumes in the same
        // scene rather than reloading it.
        SingeltonBase<GameManager>.Instance.gameplayScript.CameraListener.enabled = true;
        Opsive.ThirdPersonController.EventHandler.ExecuteEvent<bool>(SingeltonBase<GamePlayController>.Instance.player, "OnAllowGameplayInput", true);
        SingeltonBase<GameManager>.Instance.gameplayScript.blackImage.SetActive(true);
        SingeltonBase<GameManager>.Instance.gameplayScript.HUD_notification.SetActive(true);
        SingeltonBase<SoundManager>.Instance.GamePlayBgSound();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
        SingeltonBase<SoundManager>.Instance.StopLevelCompleteSound();
        SingeltonBase<SubMenusManager>.Instance.EnableHud();
        SingeltonBase<GamePlayController>.Instance.levelsManager.ActivateNewLevel();
        // The counter already points at the next level, so tutorials replay after finishing levels
        // 1 to 4. For example, finishing level 3 leaves the counter at 4, and the tutorial shows
        // again.
        if (UserPrefs.currentLevel == 2 || UserPrefs.currentLevel == 3 || UserPrefs.currentLevel == 4 || UserPrefs.currentLevel == 5)
        {
            SingeltonBase<GamePlayController>.Instance.tutorialManger.ShowTutorialAgain();
        }
    }

    public void bttnHomeClicked()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        SingeltonBase<SubMenusManager>.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        // GAMEPLAYEXIT is entered before MAINMENU, so the exit from gameplay happens first.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
    }

    private void playAnimationOnLabels()
    {
        // MoveFrom starts each label 10 units to the right and slides it back into place, over 0.5
        // s and 0.7 s. Ignoring the time scale keeps the animation running while the game is
        // paused.
        iTween.MoveFrom(totalCash.gameObject, iTween.Hash("x", totalCash.gameObject.transform.position.x + 10f, "time", 0.5, "ignoretimescale", true, "easetype", iTween.EaseType.easeInOutCubic));
        iTween.MoveFrom(timeBonusCash.gameObject, iTween.Hash("x", timeBonusCash.gameObject.transform.position.x + 10f, "time", 0.7, "ignoretimescale", true, "easetype", iTween.EaseType.easeInOutCubic));
    }


    public void bttnRetry()
    {
        Opsive.ThirdPersonController.EventHandler.ExecuteEvent<bool>(SingeltonBase<GamePlayController>.Instance.player, "OnAllowGameplayInput", true);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
        DebugNew.Log("Retry Button Clicked!");
        UserPrefs.Save();
        // The time scale is reset to 1 before loading, so the new scene does not start frozen.
        Time.timeScale = 1;
        Resources.UnloadUnusedAssets();
        SingeltonBase<SubMenusManager>.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LOADING);

        // The coroutine from MenuManager runs on this component, so it stops if this object is
        // destroyed or deactivated before the one-second delay ends.
        StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1f));
    }
}
