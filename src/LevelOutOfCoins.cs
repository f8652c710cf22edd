/*
 * Handles the out-of-coins popup, which offers home, close, free coins from a rewarded ad, or the
 * store. Every button except home destroys this popup itself, and all of them change screens
 * through the GameManager singleton. The store handler follows the previous game state,
 * re-entering that screen before STORE and clearing any host menu that STORE replaces.
 */
using UnityEngine;

public class LevelOutOfCoins : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void HomeButton()
    {
        // The state changes to MAINMENU first, and then the menu scene is loaded by name.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
        Application.LoadLevel("MenusScene");
	}


	public void No()
    {
        // The popup is destroyed before the state change, so the state it returns to does not find
        // this popup still present.
        Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,SingeltonBase<GameManager>.Instance.GetPreviousGameState());
	}

	public void FreeCoins()
    {
        Destroy(this.gameObject);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.FREECOINS);
        // The rewarded flag is set before ShowAd is called with the placement name.
        UnityAdsHelper.isRewardedAd = true;
        UnityAdsHelper.ShowAd("rewardedVideo");
    }

    public void StoreButton()
    {
        // The shop visit is logged for every press, whichever branch follows.
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Shop");
        if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.CRASHED)
        {
            Destroy(this.gameObject);
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.CRASHED);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.TIMEOVER)
        {
            Destroy(this.gameObject);
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TIMEOVER);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);

        }
        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.VEHICLESELECTIONMENU)
        {
            // This branch alone keeps the popup alive. It also sets the current state directly
            // instead of passing through ChangeState, so the vehicle menu is recorded as current
            // without a transition before STORE opens.
            SingeltonBase<GameManager>.Instance.SetCurrentGameState(GameManager.GameState.VEHICLESELECTIONMENU);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.EPISODEMENU)
        {
            Destroy(this.gameObject);
            Destroy(GameObject.FindGameObjectWithTag("EpisodeMenu"));
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EPISODEMENU);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.MODESELECTIONMENU)
        {
            Destroy(this.gameObject);
            Destroy(GameObject.FindGameObjectWithTag("ModeSelectionMenu"));
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MODESELECTIONMENU);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
        else
        {
            // For any other previous state, the popup is removed without an asset unload or
            // re-entry, and STORE is opened directly.
            Destroy(this.gameObject);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
    }
}
