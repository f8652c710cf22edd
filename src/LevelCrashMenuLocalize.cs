/*
 * Runs the level-failed popup. The HUD stays hidden while it exists. On start it logs a Fail
 * progression event for the current episode and level, saves prefs and picks the reason text. Its
 * three button handlers share one exit path: save prefs, reset time scale to 1, destroy the HUD,
 * switch GameManager to LOADING with a click sound, then start MenuManager's scene-load coroutine.
 */
using UnityEngine;
using Opsive.ThirdPersonController;

public class LevelCrashMenuLocalize : MonoBehaviour{

	UIPanel	hudPanel;
	public UILabel penalties,reasonText;

	/// <summary>
	/// Pairs with DisableHud in Start, so the HUD comes back whenever this popup is removed,
	/// whichever button closed it.
	/// </summary>
	void OnDestroy(){
		SingeltonBase<SubMenusManager>.Instance.EnableHud();
	}

	void Start(){
		SingeltonBase<SubMenusManager>.Instance.DisableHud();
		SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "indoor", ("Episode"+UserPrefs.currentEpisode), ("Level"+UserPrefs.currentLevel), 0);
		UserPrefs.Save();
		// crashReason 0, 1 and 2 select the death, timeout and escape messages; any other value
		// leaves the label's existing text.
		if(SingeltonBase<GameManager>.Instance.gameplayScript.crashReason==0){
			reasonText.text="You Died!";
		}else if(SingeltonBase<GameManager>.Instance.gameplayScript.crashReason==1){
			reasonText.text="Out of time!";
		}else if(SingeltonBase<GameManager>.Instance.gameplayScript.crashReason==2){
			reasonText.text="Enemy got away!";
		}
	}

	void Update(){
		
	}
	
	/// <summary>
	/// Unlike bttnRetry, this first re-enables the gameplay camera listener and sends
	/// OnAllowGameplayInput true to the player, then takes the shared exit path.
	/// </summary>
	public void bttnContinue()
	{
		SingeltonBase<GameManager>.Instance.gameplayScript.CameraListener.enabled = true;
		EventHandler.ExecuteEvent<bool>(SingeltonBase<GamePlayController>.Instance.player, "OnAllowGameplayInput", true);

		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
		DebugNew.Log("Retry Button Clicked!");
		UserPrefs.Save();
		Time.timeScale = 1f;
		Resources.UnloadUnusedAssets();
		SingeltonBase<SubMenusManager>.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		// The coroutine runs on this component, so it stops if this popup is destroyed or disabled
		// before the load finishes.
		StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1f));
	}

	public void bttnRetry()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
		UserPrefs.Save();
		Time.timeScale = 1f;
		Resources.UnloadUnusedAssets();
		SingeltonBase<SubMenusManager>.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1f));
	}

	/// <summary>
	/// Marks the revive on GameManager, requests a rewarded video ad and records this popup as
	/// GameManager's current popup, then takes the shared exit path.
	/// </summary>
	public void btnRevive(){
		SingeltonBase<GameManager>.Instance.isRevive=true;
		UnityAdsHelper.isRewardedAd = true;
		UnityAdsHelper.ShowAd("rewardedVideo");
		SingeltonBase<GameManager>.Instance.currentPopUp=gameObject;
		EventHandler.ExecuteEvent<bool>(SingeltonBase<GamePlayController>.Instance.player, "OnAllowGameplayInput", true);
		DebugNew.Log("Retry Button Clicked!");
		UserPrefs.Save();
		Time.timeScale = 1f;
		Resources.UnloadUnusedAssets();
		SingeltonBase<SubMenusManager>.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
		StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1f));
	}
}
