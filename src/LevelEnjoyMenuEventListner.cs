/*
 * Handles the "enjoying the game?" prompt: it hides the HUD when shown, and either opens the
 * rate-us state or records the refusal and returns to the previous state.
 */
using UnityEngine;

public class LevelEnjoyMenuEventListner : MonoBehaviour {

    private UIPanel hudPanel;
	// Use this for initialization
	void Start () {
        SingeltonBase<SubMenusManager>.Instance.DisableHud();
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    public void onClickYes()
    {
        
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.RATEUS);
    }

    public void onClickNo()
    {
        // The refusal is stored in UserPrefs before the state change, which takes the player back
        // to the screen the prompt opened over.
        UserPrefs.RateUsNeverClicked = true;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
    }
}
