/*
 * Shows a confirmation popup that sends the player to the coin store and closes whichever screen
 * it sits on. The yes handler reads the game state that was active before the popup and picks the
 * objects to destroy from it. Before switching to STORE it re-enters that previous state, so STORE
 * is always entered straight after the screen the player came from. Every screen change goes
 * through the shared GameManager singleton with a button-click sound. The no handler only returns
 * to the previous state.
 */
using UnityEngine;

public class LevelBuyCoinListener : MonoBehaviour {
	/// <summary>
	/// Name label of the store item
	/// </summary>
	public UILabel msgLabel;
	
	/// <summary>
	/// The identifiers for coins packs corrosponding to Itunesconnect.
	/// </summary>
	private int[] productIdentifiersAmount = new int[] { 300000, 125000, 50000, 20000, 5000 };
	private string[] productIdentifiers = new string[] { "com.brilaro.driving.academy.reloaded.300000coins",
		"com.brilaro.driving.academy.reloaded.125000coins",
		"com.brilaro.driving.academy.reloaded.50000coins",
		"com.brilaro.driving.academy.reloaded.20000coins",
		"com.brilaro.driving.academy.reloaded.5000coins" };

    private void Start()
    {
    }

    private void Update()
    {
    }

	/// <summary>
	/// Yes button on buy coin clicked.
	/// </summary>
	public void YesBtnOnBuyCoinClicked(){
        // Each branch compares the previous state again, so the first match wins. A state that
        // matches none falls through to the final else.
        if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.CRASHED)
        {
            Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
            // Assets freed by the destroyed popup are released before the next screen loads.
            Resources.UnloadUnusedAssets();
            // This call must come before the STORE call, so that the state in effect just before
            // STORE is the gameplay screen the player left.
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.CRASHED);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.TIMEOVER)
        {
            Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TIMEOVER);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);

        }
        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.VEHICLESELECTIONMENU)
        {
            // From the vehicle menu the popup's host menu is destroyed by its own tag instead of
            // the LevelBuyCoin object, before the store opens; the episode and mode menus below
            // destroy both.
            Destroy(GameObject.FindGameObjectWithTag("VehicleSelectionMenu"));
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.EPISODEMENU)
        {
            // From the episode menu both the popup and its host menu are removed, because the
            // store takes their place.
            Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
            Destroy(GameObject.FindGameObjectWithTag("EpisodeMenu"));
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EPISODEMENU);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
        else if(SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.MODESELECTIONMENU)
        {
            Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
            Destroy(GameObject.FindGameObjectWithTag("ModeSelectionMenu"));
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MODESELECTIONMENU);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
        else
        {
            // For any other previous state only the popup is destroyed. There is no asset unload
            // and no re-entry of the earlier state, so STORE follows whatever state is current.
            Destroy(GameObject.FindGameObjectWithTag("LevelBuyCoin"));
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
	}

	/// <summary>
	/// No clicked on Level Buy Coin
	/// </summary>
	public void NoBtnOnBuyCoin () {
        // The popup object is not destroyed here; the state change alone has to restore the
        // earlier screen.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
	}
}
