/*
 * Runs the gameplay HUD for each level: the start message, the objective arrow and the countdown
 * timer. Start registers this component with the game manager's gameplay script. Each frame,
 * Update fills the XP bar, shows the start message once after 50 seconds, and counts down.
 * ShowLevelStartMessage picks the message text, arrow target, checkpoints and starting time from
 * UserPrefs.currentLevel, then schedules its own hide. A timer reaching zero starts the chain
 * DoFail then LevelEnd through Invoke, and the LEVELCOMPLETE state cancels it; time,
 * timeLevelStart and levelCrashed are the state these paths share.
 */
using UnityEngine;

public class NotificationsHandler : MonoBehaviour
{
	public GameObject message, phoneButton;
	public UILabel levelStartMessage;
	/// <summary>
	/// Set by ShowPhoneButton and cleared when Update opens the start message by itself; nothing in
	/// this class reads it.
	/// </summary>
	public bool phoneBtnShowed;
	/// <summary>
	/// Seconds since this component began updating; once it reaches 50 the start message opens by
	/// itself.
	/// </summary>
	public float waitTime;
	public GameObject Timer;
	/// <summary>
	/// Remaining countdown seconds; it only falls while timeLevelStart is true and keeps falling
	/// below zero after a fail is scheduled.
	/// </summary>
	public float time;
	/// <summary>
	/// True while Update runs the countdown; levels 10, 12, 14, 16 and 18 leave it false and only
	/// draw the starting value.
	/// </summary>
	public bool timeLevelStart;
	/// <summary>
	/// Set when the timer runs out so that DoFail is scheduled once, not on every frame that time
	/// stays at or below zero.
	/// </summary>
	public bool levelCrashed;
	public UILabel timetext;
	/// <summary>
	/// Private and only ever set to true, so the automatic show in Update fires at most once, and
	/// never if ShowLevelStartMessage was already called.
	/// </summary>
	private bool mesageShowed;

    public GameObject instructionsButton;
    /// <summary>
    /// Cleared by FreeCoins and set again by EnableAdShow ten seconds later, so rewarded-ad
    /// requests are spaced out.
    /// </summary>
    private bool enableAd=true;

	void Start ()
	{
		// Hands the gameplay script a reference to this handler so it can be reached through the
		// game manager.
		SingeltonBase<GameManager>.Instance.gameplayScript.notificationHandle = 
            gameObject.GetComponent<NotificationsHandler> ();
	}

	void Update ()
	{
        // Fills the XP bar by level number out of 18: level 9 gives 9 / 18.0 = 0.5 and level 18 a
        // full bar. The float divisor keeps the result fractional.
        SingeltonBase<GamePlayController>.Instance.tutorialManger.gameXP.fillAmount=UserPrefs.currentLevel/18.0f;
		waitTime += Time.deltaTime;
		// Fallback after 50 seconds: the phone button is hidden and the start message shown if
		// nothing opened it sooner.
		if (waitTime >= 50 && !mesageShowed) {
			HidePhoneButton ();
			ShowLevelStartMessage ();
			phoneBtnShowed = false;
		}
		// Counts down by scaled frame time, so a time scale of zero also stops the countdown.
		if (timeLevelStart) {
			time = time - Time.deltaTime;
			// Minutes and seconds are both floored, so time = 75.4 shows "1 : 15" and 119.9 shows
			// "1 : 59".
			timetext.text = string.Format ("{0:0} : {1:00}", Mathf.Floor (time / 60), Mathf.Floor (time % 60));
		}
		// Fires on the first frame where time is at or below zero, the countdown is running and
		// the level is not complete. DoFail runs four seconds later and LevelEnd one second after
		// that, so levelFail comes about five seconds after time runs out.
		if ((time <= 0) && timeLevelStart && !levelCrashed && SingeltonBase<GameManager>.Instance.GetCurrentGameState () != GameManager.GameState.LEVELCOMPLETE) {
			timetext.text = "0 : 0";
			Invoke ("DoFail", 4.0f);
			// While levelCrashed stays set, the next branch rewrites the label each frame, so the
			// still-falling time never shows as a negative value.
			levelCrashed = true;
		} else if (levelCrashed && SingeltonBase<GameManager>.Instance.GetCurrentGameState () != GameManager.GameState.LEVELCOMPLETE)
            timetext.text = "0:00";

        else if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LEVELCOMPLETE) {
			// On completion the countdown is stopped, levelCrashed cleared and a pending DoFail
			// cancelled, so a timer that ran out shortly before completion cannot fail the level.
			CancelInvoke ("DoFail");
			timeLevelStart = false;
			levelCrashed = false;
			timetext.text = "0:00";
			// This branch runs again on every frame while the state stays LEVELCOMPLETE.
			Timer.SetActive (false);
		}
	}

	public void ShowLevelStartMessage ()
	{
		// Marked before the switch so that the 50-second fallback in Update will not call this
		// again.
		mesageShowed = true;
		message.SetActive (true);
		// Cleared first, so a level with no case below shows an empty message; the panel still
		// opens and hides after ten seconds.
		levelStartMessage.text = string.Empty;
		switch (UserPrefs.currentLevel) {
		// Checkpoint levels 6, 8, 10, 12, 14, 16 and 18 share one pattern. If inCarDone is set,
		// the start point is hidden and checkpoints begin now. Otherwise the arrow is aimed at the
		// shown start point, and StartPointController starts the checkpoints when the player
		// reaches it.
		case 6:
                SingeltonBase<GamePlayController>.Instance.currentCheckpoints.SetActive(true);
                if (SingeltonBase<GamePlayController>.Instance.inCarDone) {
					levelStartMessage.text = "Reach the destination";
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(false);
                    SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
					FindObjectOfType<CheckPointsHandler> ().StartCheckPoints ();
				} else {
					levelStartMessage.text = "Get in the vehicle and reach the destination";
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(true);
                    SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                    SingeltonBase<GamePlayController>.Instance.arrow.GetComponent<ArrowsHandler>().target = SingeltonBase<GamePlayController>.Instance.currentStartPoint.transform;
				}
				// Levels 6 and 8 have no time limit, so the timer panel is hidden.
				Timer.SetActive (false);
			break;
		case 7:
			// Rob a vehicle
			levelStartMessage.text = "Rob A Vehcile And Follow The Arrow To Pickup Package.";
                SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                // GameObject.Find returns only active objects, so the object named Destination
                // must be active when this message is shown.
                SingeltonBase<GamePlayController>.Instance.arrow.GetComponent<ArrowsHandler>().target = GameObject.Find("Destination").transform;
			break;
		case 8:
                SingeltonBase<GamePlayController>.Instance.currentCheckpoints.SetActive(true);
                if (SingeltonBase<GamePlayController>.Instance.inCarDone)
                {
                    levelStartMessage.text = "Reach to the roof";
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(false);
                    SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                    FindObjectOfType<CheckPointsHandler>().StartCheckPoints();
                }
                else
                {
                    levelStartMessage.text = "Get in the vehicle and find a way to get to the roof";
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(true);
                    SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                    SingeltonBase<GamePlayController>.Instance.arrow.GetComponent<ArrowsHandler>().target = SingeltonBase<GamePlayController>.Instance.currentStartPoint.transform;
                }
                Timer.SetActive(false);
			break;
		case 9:
			// Follow the arrow
			levelStartMessage.text = "Follow The Arrow To Deliver The Package In Time.";
                SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                SingeltonBase<GamePlayController>.Instance.arrow.GetComponent<ArrowsHandler>().target = GameObject.Find("Destination").transform;
			// Level 9 is timed from the start: 120 seconds, drawn as 2 : 00, counting down at
			// once.
			Timer.SetActive (true);
			time = 120;
			timeLevelStart = true;
			break;
		case 10:
                SingeltonBase<GamePlayController>.Instance.currentCheckpoints.SetActive(true);
                if (SingeltonBase<GamePlayController>.Instance.inCarDone)
                {
                    levelStartMessage.text = "Follow all the point to reach the destination";
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(false);
                    SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                    FindObjectOfType<CheckPointsHandler>().StartCheckPoints();
                }
                else
                {
                    levelStartMessage.text = "Grab a car and follow all the point to reach the destination";
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(true);
                    SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                    SingeltonBase<GamePlayController>.Instance.arrow.GetComponent<ArrowsHandler>().target = SingeltonBase<GamePlayController>.Instance.currentStartPoint.transform;
                }
			// The panel shows the full 100 seconds as 1 : 40, but Update does not count it down
			// because timeLevelStart stays false; GameControl.carTimeStarter is set instead.
			Timer.SetActive (true);
			time = 100;
			timeLevelStart = false;
			GameControl.carTimeStarter = true;
			timetext.text = string.Format ("{0:0} : {1:00}", Mathf.Floor (time / 60), Mathf.Floor (time % 60));
			break;
		case 11:
			//Find the motorcycle to snatch
                SingeltonBase<GamePlayController>.Instance.bikeToRob.SetActive(true);
			levelStartMessage.text = "Go Snatch A Motorcycle.";
                SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                // The arrow first points at StartPoint; StartPointController aims it at
                // Destination once the player reaches StartPoint.
                SingeltonBase<GamePlayController>.Instance.arrow.GetComponent<ArrowsHandler>().target = GameObject.Find("StartPoint").transform;
			Timer.SetActive (true);
			time = 120;
			timeLevelStart = true;
			break;
		case 12:
                SingeltonBase<GamePlayController>.Instance.currentCheckpoints.SetActive(true);
                if (SingeltonBase<GamePlayController>.Instance.inCarDone)
                {
                    levelStartMessage.text = "Follow all the point to reach the destination";
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(false);
                    SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                    FindObjectOfType<CheckPointsHandler>().StartCheckPoints();
                }
                else
                {
                    levelStartMessage.text = "Get in a car and follow all the point to reach the destination in time";
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(true);
                    SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                    SingeltonBase<GamePlayController>.Instance.arrow.GetComponent<ArrowsHandler>().target = SingeltonBase<GamePlayController>.Instance.currentStartPoint.transform;
                }
			Timer.SetActive (true);
			time = 120;
			timeLevelStart = false;
			GameControl.carTimeStarter = true;
            timetext.text = string.Format("{0:0} : {1:00}", Mathf.Floor(time / 60), Mathf.Floor (time % 60));
			break;

		case 13:
			//Find the car to snatch
                SingeltonBase<GamePlayController>.Instance.carToRob.SetActive(true);
			levelStartMessage.text = "Let’s See If You Can Snatch A Car";
                SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                SingeltonBase<GamePlayController>.Instance.arrow.GetComponent<ArrowsHandler>().target = GameObject.Find("StartPoint").transform;
			Timer.SetActive (true);
			time = 120;
			timeLevelStart = true;
			break;
		case 14:
                SingeltonBase<GamePlayController>.Instance.currentCheckpoints.SetActive(true);
                if (SingeltonBase<GamePlayController>.Instance.inCarDone)
                {
                    levelStartMessage.text = "Find a way to get to the roof";
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(false);
                    SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                    FindObjectOfType<CheckPointsHandler>().StartCheckPoints();
                }
                else
                {
                    levelStartMessage.text = "Find Vehicle and then find a way to get to the roof";
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(true);
                    SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                    SingeltonBase<GamePlayController>.Instance.arrow.GetComponent<ArrowsHandler>().target = SingeltonBase<GamePlayController>.Instance.currentStartPoint.transform;
                }
			Timer.SetActive (true);
			// 150 seconds is drawn as 2 : 30; levels 16 and 18 use the same limit.
			time = 150;
			timeLevelStart = false;
			GameControl.carTimeStarter = true;
			timetext.text = string.Format ("{0:0} : {1:00}", Mathf.Floor (time / 60), Mathf.Floor (time % 60));
			break;
		case 15:
			// Kill 3 gangsters
			levelStartMessage.text = "Kill 3 Gangsters.";
                // Level 15 has no place to point at, so the arrow is hidden while the 120-second
                // countdown runs.
                SingeltonBase<GamePlayController>.Instance.arrow.SetActive(false);
			Timer.SetActive (true);
			time = 120;
			timeLevelStart = true;
			break;
		case 16:
                SingeltonBase<GamePlayController>.Instance.currentCheckpoints.SetActive(true);
                if (SingeltonBase<GamePlayController>.Instance.inCarDone)
                {
                    levelStartMessage.text = "Follow all the point to reach the destination in time";
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(false);
                    SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                    FindObjectOfType<CheckPointsHandler>().StartCheckPoints();
                }
                else
                {
                    levelStartMessage.text = "Get in a car and follow all the point to reach the destination in time";
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(true);
                    SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                    SingeltonBase<GamePlayController>.Instance.arrow.GetComponent<ArrowsHandler>().target = SingeltonBase<GamePlayController>.Instance.currentStartPoint.transform;
                }
			Timer.SetActive (true);
			time = 150;
			timeLevelStart = false;
			GameControl.carTimeStarter = true;
			timetext.text = string.Format ("{0:0} : {1:00}", Mathf.Floor (time / 60), Mathf.Floor (time % 60));
			break;
		case 17:
			levelStartMessage.text = "Kill Area Gangster Before He Enters In Building.";
			FindObjectOfType<EnemySpwanningHandler> ().startLevel = true;
			// Enemy spawning starts now, and ShowDirectionMarker aims the arrow at an enemy two
			// seconds later.
			Invoke ("ShowDirectionMarker", 2.0f);
			Timer.SetActive (true);
			time = 120;
			timeLevelStart = true;
			break;
		case 18:
                SingeltonBase<GamePlayController>.Instance.currentCheckpoints.SetActive(true);
                if (SingeltonBase<GamePlayController>.Instance.inCarDone)
                {
                    levelStartMessage.text = "Follow all the point to reach the destination in time";
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(false);
                    SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                    FindObjectOfType<CheckPointsHandler>().StartCheckPoints();
                }
                else
                {
                    levelStartMessage.text = "Get in a car and follow all the point to reach the destination in time";
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(true);
                    SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
                    SingeltonBase<GamePlayController>.Instance.arrow.GetComponent<ArrowsHandler>().target = SingeltonBase<GamePlayController>.Instance.currentStartPoint.transform;
                }
			Timer.SetActive (true);
			time = 150;
			timeLevelStart = false;
			GameControl.carTimeStarter = true;
			timetext.text = string.Format ("{0:0} : {1:00}", Mathf.Floor (time / 60), Mathf.Floor (time % 60));
			break;
		}
		// Scheduled on every call, including levels with no case; reopening the panel before then
		// does not delay this hide.
		Invoke ("HideLevelStartMessage", 10.0f);
	}

	public void HideLevelStartMessage ()
	{
		message.SetActive (false);
        // Once the message is hidden, the instructions button is shown so that
        // OnPressInstructionButton can reopen it.
        instructionsButton.SetActive(true);
	}

	public void ShowPhoneButton ()
	{
		phoneButton.SetActive (true);
		// On level 6 the tutorial's phone direction marker is also shown; HidePhoneButton hides
		// that marker on every level.
		if (UserPrefs.currentLevel == 6) {
            SingeltonBase<GamePlayController>.Instance.tutorialManger.phoneDirection.SetActive(true);
		}
		phoneBtnShowed = true;
	}

	public void HidePhoneButton ()
	{
        SingeltonBase<GamePlayController>.Instance.tutorialManger.phoneDirection.SetActive(false);
		phoneButton.SetActive (false);
	}

	/// <summary>
	/// Freezes the player by turning off its character controller and collider and making its
	/// rigidbody kinematic, then hides the wall arrows and the current level object. gameLevels is
	/// indexed from zero, so level 9 hides gameLevels[8]. It records crashReason 1 and calls
	/// levelFail one second later through LevelEnd.
	/// </summary>
	void DoFail ()
	{
        SingeltonBase<GamePlayController>.Instance.player.GetComponent<Opsive.ThirdPersonController.RigidbodyCharacterController>().enabled = false;
		SingeltonBase<GamePlayController>.Instance.player.GetComponent<Collider> ().enabled = false;
		SingeltonBase<GamePlayController>.Instance.player.GetComponent<Rigidbody> ().isKinematic = true;
        SingeltonBase<GamePlayController>.Instance.wallArrows.SetActive(false);
		FindObjectOfType<LevelsManager> ().gameLevels [UserPrefs.currentLevel - 1].SetActive (false);
		SingeltonBase<GameManager>.Instance.gameplayScript.crashReason = 1;
        Invoke("LevelEnd",1.0f);     
	}
    void LevelEnd()
    {
        FindObjectOfType<GameplayScript>().levelFail();
    }
    public void OnPressInstructionButton()
    {
        // Reopens the panel with the text from the last ShowLevelStartMessage call; no hide is
        // scheduled here.
        message.SetActive(true);
    }
    void ShowDirectionMarker()
    {
        SingeltonBase<GamePlayController>.Instance.arrow.SetActive(true);
        // FindGameObjectWithTag returns a single active Enemy-tagged object; when several exist,
        // which one is returned is not specified.
        SingeltonBase<GamePlayController>.Instance.arrow.GetComponent<ArrowsHandler>().target = GameObject.FindGameObjectWithTag("Enemy").transform;
    }
    public void FreeCoins()
    {
        // Only the first press in a ten-second window switches the game to FREECOINS and requests
        // the rewarded video; later presses do nothing until EnableAdShow runs.
        if (enableAd) {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.FREECOINS);
            UnityAdsHelper.isRewardedAd = true;
            UnityAdsHelper.ShowAd("rewardedVideo");
            Invoke("EnableAdShow", 10.0f);
        }
        // Set even when no ad was shown; only the press that showed the ad schedules the
        // re-enable, ten seconds later.
        enableAd = false;
    }
    void EnableAdShow(){
        enableAd = true;
    }

}
