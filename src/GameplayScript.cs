/*
 * Drives level flow during gameplay. It registers itself with the GameManager singleton, turns the
 * HUD and player input on five seconds after Start, and switches traffic and pedestrian spawning
 * on and off. When a level ends, it hides the HUD, hides the vehicle entry and exit buttons and
 * clears the emergency flag. It then hands the outcome to GameManager.ChangeState with a sound and
 * a game state. On completion it also records a star rating and saves UserPrefs before that
 * hand-off.
 */
using UnityEngine;
using UnityEngine.UI;
using Opsive.ThirdPersonController;

public class GameplayScript : MonoBehaviour {

    public HUDMenuEventListner HUD;
    public Canvas gta_HUD;
    public GameObject HUD_notification;

    public AudioListener CameraListener;
    public GameObject player;
    public GameObject playerVehicle;
    public GameObject[] vehicles;
    public GameObject bloodEffect;

    public NotificationsHandler notificationHandle;
    public GameObject swipeScript;

	public int crashReason;
	public GameObject blackImage;

	[Header("Traffic")]
	int initialTrafficCount;
	public CreateAI createAIScript;
	public AIContoller aiControllerScript;

	[Header("Pedistrians")]
	public GameObject pedistriansMainObject;
	public PedistrianSysHandler pedistrianSystemScript;
    // Use this for initialization
    void OnEnable()
    {
		// Registration is repeated in Awake and OnEnable, so the GameManager reference is set
		// again each time the component is re-enabled.
		SingeltonBase<GameManager>.Instance.gameplayScript = GetComponent<GameplayScript>();
    }

    private void Awake()
    {
        SingeltonBase<GameManager>.Instance.gameplayScript = GetComponent<GameplayScript>();
    }

    void Start () {
        // EnableHUD is invoked by its name as a string, so renaming that method stops the HUD and
        // input from coming on.
        Invoke("EnableHUD", 5f);
    }

	public void Enable_Pedistrians()
	{
		pedistrianSystemScript.createPedistrians = true;
	}
	public void Disable_Pedistrians()
	{
		pedistrianSystemScript.createPedistrians = false;
	}
	public void Enable_Traffic()
	{
		// If the saved cap is zero, for example because traffic was never disabled, maxVehicles is
		// left unchanged.
		if(initialTrafficCount > 0)
			aiControllerScript.maxVehicles = initialTrafficCount;

		createAIScript.createVehicles = true ;
	}
	public void Disable_Traffic()
	{
		// The cap is saved before it is zeroed. A second call before Enable_Traffic stores 0, and
		// Enable_Traffic then leaves maxVehicles at 0.
		initialTrafficCount = aiControllerScript.maxVehicles;
		aiControllerScript.maxVehicles = 0;
		createAIScript.createVehicles =  false ;
	}
    public void OutofTime()
    {
        // Reports LEVELOUTOFTIME with the fail sound. Unlike levelFail, it leaves the vehicle
        // buttons and the emergency flag untouched.
        SingeltonBase<SubMenusManager>.Instance.DisableHud();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.LEVELOUTOFTIME);
    }

    public void levelFail()
	{
		// The vehicle buttons are hidden and the emergency flag is cleared before the HUD is
		// disabled. The failure is then reported as CRASHED with the fail sound.
		SingeltonBase<GamePlayController>.Instance.gameControl.getInVehicle.SetActive(false);
		SingeltonBase<GamePlayController>.Instance.gameControl.getOutVehicle.SetActive(false);
        SingeltonBase<GamePlayController>.Instance.isEmergency = false;
		SingeltonBase<SubMenusManager>.Instance.DisableHud();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND,GameManager.GameState.CRASHED);
    }

    public void levelComplete()
    {
		// The progression strings are built from the current values: for example, episode 2, level
		// 5 gives "Episode2" and "Level5", sent with a score of 0.
		SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete,"LevelComplete",( "Episode" + UserPrefs.currentEpisode ),( "Level" + UserPrefs.currentLevel ), 0);
		// Releases any press held on the thumb control before the gameplay input is hidden.
		SingeltonBase<GamePlayController>.Instance.thumb.PointerUp();
		SingeltonBase<GamePlayController>.Instance.gameControl.getInVehicle.SetActive(false);
		SingeltonBase<GamePlayController>.Instance.gameControl.getOutVehicle.SetActive(false);
        SingeltonBase<GamePlayController>.Instance.isEmergency = false;

        if (playerVehicle)
        {
            // Expects the assigned vehicle to carry a Rigidbody, which is made non-kinematic again
            // here.
            playerVehicle.GetComponent<Rigidbody>().isKinematic = false;
        }
        notificationHandle.timeLevelStart = false;
        notificationHandle.instructionsButton.SetActive(false);

		// Stars are stored at index currentLevel minus 1. Levels 1 to 8 always get 3 stars, while
		// levels 9 to 18 are rated from notificationHandle.time.
		switch (UserPrefs.currentLevel) {
		case 1:
			UserPrefs.starsAgainstLevel [0] = 3;
			break;
		case 2:
			UserPrefs.starsAgainstLevel [1] = 3;
			break;
		case 3:
			UserPrefs.starsAgainstLevel [2] = 3;
			break;
		case 4:
			UserPrefs.starsAgainstLevel [3] = 3;

			break;
		case 5:
			UserPrefs.starsAgainstLevel [4] = 3;
			break;
		case 6:
			UserPrefs.starsAgainstLevel [5] = 3;
			break;
		case 7:
			UserPrefs.starsAgainstLevel [6] = 3;
			break;
		case 8:
			UserPrefs.starsAgainstLevel [7] = 3;
			break;
		case 9:
			// With the timer active, a time below 15 gives 1 star, 15 to below 50 gives 2, and 50
			// or more gives 3; for example, 30 gives 2. With the timer inactive, the stored rating
			// is left as it was.
			if (notificationHandle.Timer.activeSelf) {
				if (notificationHandle.time < 15f) {
					UserPrefs.starsAgainstLevel [8] = 1;
				} else if (notificationHandle.time < 50f) {
					UserPrefs.starsAgainstLevel [8] = 2;
				} else {
					UserPrefs.starsAgainstLevel [8] = 3;
				}
			}

			break;

		case 10:
			if (notificationHandle.Timer.activeSelf) {
				if (notificationHandle.time < 15f) {
					UserPrefs.starsAgainstLevel [9] = 1;
				} else if (notificationHandle.time < 50f) {
					UserPrefs.starsAgainstLevel [9] = 2;
				} else {
					UserPrefs.starsAgainstLevel [9] = 3;
				}
			}
			break;
		case 11:
			if (notificationHandle.Timer.activeSelf) {
				if (notificationHandle.time < 15f) {
					UserPrefs.starsAgainstLevel [10] = 1;
				} else if (notificationHandle.time < 50f) {
					UserPrefs.starsAgainstLevel [10] = 2;
				} else {
					UserPrefs.starsAgainstLevel [10] = 3;
				}
			}

			break;
		case 12:
			if (notificationHandle.Timer.activeSelf) {
				if (notificationHandle.time < 15f) {
					UserPrefs.starsAgainstLevel [11] = 1;
				} else if (notificationHandle.time < 50f) {
					UserPrefs.starsAgainstLevel [11] = 2;
				} else {
					UserPrefs.starsAgainstLevel [11] = 3;
				}
			}
			break;

		case 13:
			if (notificationHandle.Timer.activeSelf) {
				if (notificationHandle.time < 15f) {
					UserPrefs.starsAgainstLevel [12] = 1;
				} else if (notificationHandle.time < 50f) {
					UserPrefs.starsAgainstLevel [12] = 2;
				} else {
					UserPrefs.starsAgainstLevel [12] = 3;
				}
			}
			break;

		case 14:
			if (notificationHandle.Timer.activeSelf) {
				if (notificationHandle.time < 15f) {
					UserPrefs.starsAgainstLevel [13] = 1;
				} else if (notificationHandle.time < 50f) {
					UserPrefs.starsAgainstLevel [13] = 2;
				} else {
					UserPrefs.starsAgainstLevel [13] = 3;
				}
			}
			break;
		case 15:
			if (notificationHandle.Timer.activeSelf) {
				if (notificationHandle.time < 15f) {
					UserPrefs.starsAgainstLevel [14] = 1;
				} else if (notificationHandle.time < 50f) {
					UserPrefs.starsAgainstLevel [14] = 2;
				} else {
					UserPrefs.starsAgainstLevel [14] = 3;
				}
			}
			break;
		case 16:
			if (notificationHandle.Timer.activeSelf) {
				if (notificationHandle.time < 15f) {
					UserPrefs.starsAgainstLevel [15] = 1;
				} else if (notificationHandle.time < 50f) {
					UserPrefs.starsAgainstLevel [15] = 2;
				} else {
					UserPrefs.starsAgainstLevel [15] = 3;
				}
			}
			break;
		case 17:
			if (notificationHandle.Timer.activeSelf) {
				if (notificationHandle.time < 15f) {
					UserPrefs.starsAgainstLevel [16] = 1;
				} else if (notificationHandle.time < 50f) {
					UserPrefs.starsAgainstLevel [16] = 2;
				} else {
					UserPrefs.starsAgainstLevel [16] = 3;
				}
			}
			break;
		case 18:
			if (notificationHandle.Timer.activeSelf) {
				if (notificationHandle.time < 15f) {
					UserPrefs.starsAgainstLevel [17] = 1;
				} else if (notificationHandle.time < 50f) {
					UserPrefs.starsAgainstLevel [17] = 2;
				} else {
					UserPrefs.starsAgainstLevel [17] = 3;
				}
			}
			break;
		default:
			// Levels above 18 get 3 stars at index currentLevel minus 1, so currentLevel must be
			// at least 1 and within the array length.
			UserPrefs.starsAgainstLevel [UserPrefs.currentLevel - 1] = 3;
			break;
		}

		// The timer is hidden only after rating, because the switch above reads whether it is
		// active.
		notificationHandle.Timer.SetActive(false);
		SingeltonBase<SubMenusManager>.Instance.DisableHud ();

        // Saving comes before ChangeState so that the new rating is stored before control passes
        // to GameManager.
        UserPrefs.Save();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND , GameManager.GameState.LEVELCOMPLETE);
    }

    
    public void EnableHUD()
    {
		// Sends OnAllowGameplayInput with true to the player through the controller's event
		// system, then shows the HUD canvas and notifications and starts the vehicle sound.
		EventHandler.ExecuteEvent<bool>(SingeltonBase<GamePlayController>.Instance.player,"OnAllowGameplayInput",true);

        this.gta_HUD.enabled = true;
		this.HUD_notification.SetActive(true);
        SingeltonBase<SoundManager>.Instance.PlayVehicleSound();

    }
    public void DisableHUD()
    {
        // Reverses EnableHUD for the canvas, the notifications and the vehicle sound, releasing
        // the thumb control first. It sends no event to disable input.
        SingeltonBase<GamePlayController>.Instance.thumb.PointerUp();
        this.gta_HUD.enabled = false;
        this.HUD_notification.SetActive(false);
		SingeltonBase<SoundManager>.Instance.StopVehicleSound();
    }



}
