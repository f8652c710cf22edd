/*
 * Runs the out-of-time popup. It hides the HUD and mutes sound while open, and offers three paid
 * time boosts, plus home, restart and skip. Start mutes only when sound was on and sets
 * isAudioDisabled, so each exit button turns sound back on only if this popup muted it. The boosts
 * go through purchaseFuel, which spends coins and adds time when the balance is enough, and
 * otherwise starts a coin pack purchase.
 */
using UnityEngine;

public class OutOfTimeEventListner : MonoBehaviour {
	
	void OnDestroy(){
		// This pairs with DisableHud in Start. Deactivating the object does not destroy it, so the
		// HUD comes back only when the popup is destroyed.
		SingeltonBase<SubMenusManager>.Instance.EnableHud();    
	}
	
    void Start()
    {
        SingeltonBase<SubMenusManager>.Instance.DisableHud();    
		

        // The popup is hidden from level 13 onward: level 12 gives 13, which is not above 13,
        // while level 13 gives 14 and hides it.
        if (UserPrefs.currentLevel + 1 > 13)
		{
			NGUITools.SetActive(gameObject,false);
		}
		
		SingeltonBase<SubMenusManager>.Instance.EnableBackground();
        if (UserPrefs.isSound)
        {
            UserPrefs.isSound = false;
            UserPrefs.isAudioDisabled = true;
        }
    }

    /// <summary>
    /// BTNs the fuel25 clicked.
    /// </summary>
    public void btnFuel25Clicked()
    {
        // 150 coins buy 20 units of time. Sound is restored even when the balance is too low and a
        // coin pack purchase starts instead.
        purchaseFuel(150,20);
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
            UserPrefs.isAudioDisabled = false;
        }
    }
    /// <summary>
    /// BTNs the fuel50 clicked.
    /// </summary>
    public void btnFuel50Clicked()
    {
        // 300 coins buy 50 units of time.
        purchaseFuel(300,50);
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
            UserPrefs.isAudioDisabled = false;
        }
    }
    /// <summary>
    /// BTNs the fuel75 clicked.
    /// </summary>
    public void btnFuel75Clicked()
    {
        // 500 coins buy 90 units of time.
        purchaseFuel(500, 90);
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
            UserPrefs.isAudioDisabled = false;
        }
    }

    public void btnHomeClicked()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
        // Gameplay is exited first, and then the vehicle selection menu opens.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
            UserPrefs.isAudioDisabled = false;
        }
    }

    public void btnRestartClicked()
    {
        Time.timeScale = 1;
        SingeltonBase<SubMenusManager>.Instance.DestroyHud();
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
        if (UserPrefs.isAudioDisabled)
        {
            UserPrefs.isSound = true;
            UserPrefs.isAudioDisabled = false;
        }
        // The currently loaded scene is reloaded by index after the time scale and sound are
        // restored.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void btnSkipClicked()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSKIP);
    }


	public void purchaseFuel(int price, int fuel)
    {
        // A balance equal to the price is enough. On failure it starts the smallest coin pack
        // purchase instead.
        if(UserPrefs.totalCoins >= price)
        {
            // The event name includes the price and the current level, for example tb150 and
            // Lvl#4.
            SingeltonBase<GAManager>.Instance.LogDesignEvent("CoinCons:LevelTimeUp:Boost:tb" + price + ":Lvl#" + UserPrefs.currentLevel);
    		SingeltonBase<GameManager>.Instance.SubtractCoins(price);
    		SingeltonBase<GameManager>.Instance.AddTime(fuel);
    		UserPrefs.Save();
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		}
        else
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.driving.academy.reloaded.5000coins");
        }
	}

	
}
