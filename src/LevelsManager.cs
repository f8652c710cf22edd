/*
 * Turns on the level whose number is stored in UserPrefs.currentLevel and readies the player and
 * the world for it. ActivateNewLevel runs from Start and is public, so it can be called again
 * later. It enables only the matching entry of gameLevels and points the player's respawner at the
 * active object tagged PlayerPosition. It then spawns the player, turns its physics and controller
 * back on, and hands off to LevelSettings. LevelSettings resets the car arrow, reports a level
 * start to GameAnalytics, and applies per-level values from a switch on the level number. Levels 6
 * to 18 also schedule ShowPhoneSymbol ten seconds later, after any pending call of it has been
 * cancelled.
 */
using Opsive.ThirdPersonController;
using UnityEngine;

public class LevelsManager : MonoBehaviour
{
    /// <summary>
    /// Level roots indexed from 0, so entry i stands for level i + 1; at most one of them is active
    /// after ActivateNewLevel.
    /// </summary>
    public GameObject[] gameLevels;

    /// <summary>
    /// The first level is set up here, so the GamePlayController, GameManager and GAManager
    /// singletons that ActivateNewLevel reads must already exist when Start runs.
    /// </summary>
    void Start ()
    {
        ActivateNewLevel();
    }

    public void ActivateNewLevel ()
    {
        // Every entry is set explicitly, on or off, so a level left active by an earlier call is
        // switched off before the new one is prepared.
        for (int i = 0; i < gameLevels.Length; i++)
        {
            // UserPrefs.currentLevel counts from 1 and the array from 0, so level 3 enables
            // gameLevels[2] and disables the rest. A level of 0, or one above gameLevels.Length,
            // matches no index and leaves every level inactive.
            if (UserPrefs.currentLevel - 1 == i)
            {
                gameLevels[i].SetActive(true);
            }
            else
            {
                gameLevels[i].SetActive(false);
            }
        }
		// FindGameObjectWithTag only returns active objects, which is why this comes after the
		// loop: with the other levels switched off, the PlayerPosition marker found belongs to the
		// newly active level or to another active object with that tag. If no active object
		// carries the tag, the call returns null and reading transform throws, so every level
		// needs such a marker.
		SingeltonBase<GamePlayController>.Instance.player.GetComponent<CharacterRespawner> ().loc = 
			GameObject.FindGameObjectWithTag ("PlayerPosition").transform;
        // loc is assigned before Spawn runs, so anything Spawn reads from loc already refers to
        // this level's marker.
        SingeltonBase<GamePlayController>.Instance.player.GetComponent<CharacterRespawner>().Spawn();
		// These three lines turn the character controller on, hand the Rigidbody back to physics
		// by clearing isKinematic, and enable the collider. They run on every call, so the player
		// ends up in this state however the previous level left it.
		SingeltonBase<GamePlayController>.Instance.player.GetComponent<RigidbodyCharacterController> ().enabled = true;
        SingeltonBase<GamePlayController>.Instance.player.GetComponent<Rigidbody>().isKinematic = false;
        SingeltonBase<GamePlayController>.Instance.player.GetComponent<Collider>().enabled = true;
        // Level settings come last, after the level object is active, because the GameObject.Find
        // lookups inside them only see active objects.
        LevelSettings();
	}
    /// <summary>
    /// Reads UserPrefs.currentLevel again, so that value must already hold the new level. Results
    /// are written into fields of the singletons rather than returned.
    /// </summary>
    private void LevelSettings ()
    {
        GameObject arrow = SingeltonBase<GamePlayController>.Instance.carArrow;
        // The car arrow is put back at local position (0, 0, 5), five units along its parent's
        // local z axis, at every level start.
        arrow.transform.localPosition = new Vector3(0, 0, 5);
        // Sends a progression Start event whose parts are built from the current numbers; for
        // episode 2 and level 6 they are "Episode2" and "Level6".
        SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "LevelStart", "Episode" + UserPrefs.currentEpisode, "Level" + UserPrefs.currentLevel, 0);
        // A phone button still pending from the level set up before is cancelled.
        CancelInvoke("ShowPhoneSymbol");
        // Each case sets the main camera's far clip plane (anything farther away is not drawn),
        // whether AI vehicles are created and their limit, and whether pedestrians are on. A level
        // outside 1 to 18 has no case, so these values stay as the previous level left them and no
        // phone button is scheduled.
        switch (UserPrefs.currentLevel)
        {
            // Levels 1 and 2 differ only in maxVehicles, 2 against 1; both use a 100-unit view and
            // no pedestrians.
            case 1:
                Camera.main.farClipPlane = 100;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = true;
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 2;
                SingeltonBase<GameManager>.Instance.gameplayScript.Disable_Pedistrians();
                break;
            case 2:
                Camera.main.farClipPlane = 100;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = true;
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 1;
                SingeltonBase<GameManager>.Instance.gameplayScript.Disable_Pedistrians();
                break;
            case 3:
                Camera.main.farClipPlane = 150;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = true;
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 2;
                SingeltonBase<GameManager>.Instance.gameplayScript.Enable_Pedistrians();
                break;
            case 4:
                Camera.main.farClipPlane = 150;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = true;
                SingeltonBase<GameManager>.Instance.gameplayScript.Enable_Pedistrians();
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 2;
                break;
            // Level 5 has the shortest view distance, 50. It turns vehicle creation off but still
            // sets maxVehicles to 1, and it schedules no phone button.
            case 5:
                Camera.main.farClipPlane = 50;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = false;
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 1;
                SingeltonBase<GameManager>.Instance.gameplayScript.Disable_Pedistrians();
                break;
            // GameObject.Find only returns active objects, so these lookups pick the StartPoint,
            // Destination and CheckPoints in the level enabled above. Each one found is stored on
            // GamePlayController and then deactivated. A missing object is skipped, and its field
            // keeps whatever it held before. The same block opens every even-numbered case from 6
            // to 18.
            case 6:
                if (GameObject.Find("StartPoint") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint = GameObject.Find("StartPoint");
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(false);
                }
                if (GameObject.Find("Destination") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentDestination = GameObject.Find("Destination");
                    SingeltonBase<GamePlayController>.Instance.currentDestination.SetActive(false);
                }
                if (GameObject.Find("CheckPoints") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentCheckpoints = GameObject.Find("CheckPoints");
                    SingeltonBase<GamePlayController>.Instance.currentCheckpoints.SetActive(false);
                }
                Camera.main.farClipPlane = 150;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = true;
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 2;
                SingeltonBase<GameManager>.Instance.gameplayScript.Disable_Pedistrians();
                // Invoke counts the 10 seconds in scaled game time, so a time scale of 0 holds the
                // phone button back. If a new level starts first, the CancelInvoke near the top of
                // this method drops the pending call.
                Invoke("ShowPhoneSymbol", 10);
                break;
            case 7:
                Camera.main.farClipPlane = 100;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = true;
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 1;
                SingeltonBase<GameManager>.Instance.gameplayScript.Enable_Pedistrians();
                Invoke("ShowPhoneSymbol", 10);
                break;
            case 8:
                if (GameObject.Find("StartPoint") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint = GameObject.Find("StartPoint");
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(false);
                }
                if (GameObject.Find("Destination") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentDestination = GameObject.Find("Destination");
                    SingeltonBase<GamePlayController>.Instance.currentDestination.SetActive(false);
                }
                if (GameObject.Find("CheckPoints") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentCheckpoints = GameObject.Find("CheckPoints");
                    SingeltonBase<GamePlayController>.Instance.currentCheckpoints.SetActive(false);
                }
                Camera.main.farClipPlane = 150;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = true;
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 2;
                SingeltonBase<GameManager>.Instance.gameplayScript.Disable_Pedistrians();
                Invoke("ShowPhoneSymbol", 10);
                break;
            case 9:
                Camera.main.farClipPlane = 100;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = true;
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 1;
                SingeltonBase<GameManager>.Instance.gameplayScript.Enable_Pedistrians();
                Invoke("ShowPhoneSymbol", 10);
                break;
            case 10:
                if (GameObject.Find("StartPoint") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint = GameObject.Find("StartPoint");
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(false);
                }
                if (GameObject.Find("Destination") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentDestination = GameObject.Find("Destination");
                    SingeltonBase<GamePlayController>.Instance.currentDestination.SetActive(false);
                }
                if (GameObject.Find("CheckPoints") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentCheckpoints = GameObject.Find("CheckPoints");
                    SingeltonBase<GamePlayController>.Instance.currentCheckpoints.SetActive(false);
                }
                Camera.main.farClipPlane = 100;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = true;
                // Level 10 raises the AI vehicle limit to 3, above the 2 that most cases use.
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 3;
                SingeltonBase<GameManager>.Instance.gameplayScript.Disable_Pedistrians();
                Invoke("ShowPhoneSymbol", 10);
                break;
            case 11:
                Camera.main.farClipPlane = 100;
                // Levels 11 and 13, like level 5, turn vehicle creation off but still set
                // maxVehicles, here to 2.
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = false;
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 2;
                SingeltonBase<GameManager>.Instance.gameplayScript.Disable_Pedistrians();
                Invoke("ShowPhoneSymbol", 10);
                break;
            case 12:
                if (GameObject.Find("StartPoint") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint = GameObject.Find("StartPoint");
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(false);
                }
                if (GameObject.Find("Destination") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentDestination = GameObject.Find("Destination");
                    SingeltonBase<GamePlayController>.Instance.currentDestination.SetActive(false);
                }
                if (GameObject.Find("CheckPoints") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentCheckpoints = GameObject.Find("CheckPoints");
                    SingeltonBase<GamePlayController>.Instance.currentCheckpoints.SetActive(false);
                }
                Camera.main.farClipPlane = 100;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = true;
                // Level 12 has the highest AI vehicle limit of any case, 4.
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 4;
                SingeltonBase<GameManager>.Instance.gameplayScript.Disable_Pedistrians();
                Invoke("ShowPhoneSymbol", 10);
                break;
            case 13:
                Camera.main.farClipPlane = 100;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = false;
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 2;
                SingeltonBase<GameManager>.Instance.gameplayScript.Disable_Pedistrians();
                Invoke("ShowPhoneSymbol", 10);
                break;
            case 14:
                if (GameObject.Find("StartPoint") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint = GameObject.Find("StartPoint");
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(false);
                }
                if (GameObject.Find("Destination") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentDestination = GameObject.Find("Destination");
                    SingeltonBase<GamePlayController>.Instance.currentDestination.SetActive(false);
                }
                if (GameObject.Find("CheckPoints") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentCheckpoints = GameObject.Find("CheckPoints");
                    SingeltonBase<GamePlayController>.Instance.currentCheckpoints.SetActive(false);
                }
                Camera.main.farClipPlane = 100;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = true;
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 2;
                SingeltonBase<GameManager>.Instance.gameplayScript.Disable_Pedistrians();
                Invoke("ShowPhoneSymbol", 10);
                break;
            case 15:
                // Level 15 has a 70-unit view, between level 5's 50 and the 100 used by most
                // levels.
                Camera.main.farClipPlane = 70;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = true;
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 1;
                SingeltonBase<GameManager>.Instance.gameplayScript.Disable_Pedistrians();
                Invoke("ShowPhoneSymbol", 10);
                break;
            case 16:
                if (GameObject.Find("StartPoint") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint = GameObject.Find("StartPoint");
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(false);
                }
                if (GameObject.Find("Destination") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentDestination = GameObject.Find("Destination");
                    SingeltonBase<GamePlayController>.Instance.currentDestination.SetActive(false);
                }
                if (GameObject.Find("CheckPoints") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentCheckpoints = GameObject.Find("CheckPoints");
                    SingeltonBase<GamePlayController>.Instance.currentCheckpoints.SetActive(false);
                }
                Camera.main.farClipPlane = 100;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = true;
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 2;
                SingeltonBase<GameManager>.Instance.gameplayScript.Disable_Pedistrians();
                Invoke("ShowPhoneSymbol", 10);
                break;
            // Level 17 uses the same clip, vehicle and pedestrian values as level 18. Like the
            // other odd levels from 7 on, it leaves the start, destination and checkpoint objects
            // untouched.
            case 17:
           
                Camera.main.farClipPlane = 100;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = true;
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 2;
                SingeltonBase<GameManager>.Instance.gameplayScript.Disable_Pedistrians();
                Invoke("ShowPhoneSymbol", 10);
                break;
            case 18:
                if (GameObject.Find("StartPoint") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint = GameObject.Find("StartPoint");
                    SingeltonBase<GamePlayController>.Instance.currentStartPoint.SetActive(false);
                }
                if (GameObject.Find("Destination") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentDestination = GameObject.Find("Destination");
                    SingeltonBase<GamePlayController>.Instance.currentDestination.SetActive(false);
                }
                if (GameObject.Find("CheckPoints") != null)
                {
                    SingeltonBase<GamePlayController>.Instance.currentCheckpoints = GameObject.Find("CheckPoints");
                    SingeltonBase<GamePlayController>.Instance.currentCheckpoints.SetActive(false);
                }
                Camera.main.farClipPlane = 100;
                SingeltonBase<GamePlayController>.Instance.aiCreate.createVehicles = true;
                SingeltonBase<GamePlayController>.Instance.aiController.maxVehicles = 2;
                SingeltonBase<GameManager>.Instance.gameplayScript.Disable_Pedistrians();
                Invoke("ShowPhoneSymbol", 10);
                break;

        }
        // CameraListener is switched on at the end of every level start, whether or not the level
        // number matched a case.
        SingeltonBase<GameManager>.Instance.gameplayScript.CameraListener.enabled = true;
    }
    /// <summary>
    /// The name must stay the same as the "ShowPhoneSymbol" strings passed to Invoke and
    /// CancelInvoke, which are matched by name at run time. When the timer fires, the method only
    /// asks the notification handler to show the phone button.
    /// </summary>
    private void ShowPhoneSymbol()
    {
        SingeltonBase<GamePlayController>.Instance.notificationHandler.ShowPhoneButton();
    }
}
