/*
 * Reacts to objects entering this trigger, with branches chosen by their tag, by
 * UserPrefs.currentLevel and sometimes by this object's name, StartPoint or Destination. On
 * tutorial levels 1 to 5 it reports the arrival to the tutorial manager. Other levels hide
 * markers, take the player out of a vehicle, start checkpoints, retarget the arrow or schedule
 * completion. Completion runs LevelCompleteDelay four seconds later and LevelEnd one second after
 * that, about five seconds in all.
 */
using UnityEngine;

public class StartPointController : MonoBehaviour
{
	void Start ()
	{
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.transform.CompareTag ("Vehicle")) {
			if ((UserPrefs.currentLevel == 1) || (UserPrefs.currentLevel == 2) || (UserPrefs.currentLevel == 3) || (UserPrefs.currentLevel == 4) || (UserPrefs.currentLevel == 5)) {
                SingeltonBase<GamePlayController>.Instance.tutorialManger.ReachDone();

			} else if (UserPrefs.currentLevel == 13) {
                SingeltonBase<GamePlayController>.Instance.arrow.SetActive(false);
				GameObject.Find ("Destination").SetActive (false);
				Invoke ("LevelCompleteDelay", 4.0f);
				if (SingeltonBase<GameManager>.Instance.gameplayScript.playerVehicle) {
					SingeltonBase<GameManager>.Instance.gameplayScript.playerVehicle.GetComponent<Rigidbody> ().isKinematic = true;
				}
				// A parent on the player transform is taken to mean the player is seated in a
				// vehicle; the player is unparented and both vehicle buttons are hidden.
				if (SingeltonBase<GamePlayController>.Instance.player.transform.parent != null) {
                    SingeltonBase<GamePlayController>.Instance.tutorialManger.transform.root.GetComponent<GameControl>().GetOutVehicle();
					SingeltonBase<GamePlayController>.Instance.player.transform.parent = null;
                    SingeltonBase<GamePlayController>.Instance.gameControl.getInVehicle.SetActive(false);
                    SingeltonBase<GamePlayController>.Instance.gameControl.getOutVehicle.SetActive(false);
				}

			} else if (UserPrefs.currentLevel == 7) {
                // Level 7 does the same cleanup as level 13 but schedules no completion here.
                SingeltonBase<GamePlayController>.Instance.arrow.SetActive(false);
				GameObject.Find ("Destination").SetActive (false);
				if (SingeltonBase<GameManager>.Instance.gameplayScript.playerVehicle) {
					SingeltonBase<GameManager>.Instance.gameplayScript.playerVehicle.GetComponent<Rigidbody> ().isKinematic = true;
				}
				if (SingeltonBase<GamePlayController>.Instance.player.transform.parent != null) {
                    SingeltonBase<GamePlayController>.Instance.tutorialManger.transform.root.GetComponent<GameControl>().GetOutVehicle();
					SingeltonBase<GamePlayController>.Instance.player.transform.parent = null;
                    SingeltonBase<GamePlayController>.Instance.gameControl.getInVehicle.SetActive(false);
                    SingeltonBase<GamePlayController>.Instance.gameControl.getOutVehicle.SetActive(false);
				}
			}
			// Any other level completes when a vehicle reaches "Destination"; levels 3, 7 and 13
			// are excluded, and this runs after the level branches above.
			if (gameObject.name.Equals ("Destination") && (UserPrefs.currentLevel != 3) && (UserPrefs.currentLevel != 7) && (UserPrefs.currentLevel != 13)) {
                SingeltonBase<GamePlayController>.Instance.arrow.SetActive(false);
				if (GameObject.Find ("Destination") != null)
					GameObject.Find ("Destination").SetActive (false);
				Invoke ("LevelCompleteDelay", 4.0f);
				SingeltonBase<GameManager>.Instance.gameplayScript.playerVehicle.GetComponent<Rigidbody> ().isKinematic = true;
				if (SingeltonBase<GamePlayController>.Instance.player.transform.parent != null) {
                    SingeltonBase<GamePlayController>.Instance.tutorialManger.transform.root.GetComponent<GameControl>().GetOutVehicle();
					SingeltonBase<GamePlayController>.Instance.player.transform.parent = null;
                    SingeltonBase<GamePlayController>.Instance.gameControl.getInVehicle.SetActive(false);
                    SingeltonBase<GamePlayController>.Instance.gameControl.getOutVehicle.SetActive(false);
				}
			}

		} else if (other.transform.CompareTag ("Player")) {
			if ((UserPrefs.currentLevel == 1) || (UserPrefs.currentLevel == 2) || (UserPrefs.currentLevel == 3) || (UserPrefs.currentLevel == 4) || (UserPrefs.currentLevel == 5)) {
                SingeltonBase<GamePlayController>.Instance.tutorialManger.ReachDone();
			} else if (UserPrefs.currentLevel == 9) {
                // Level 9 completes when the player arrives on foot, without checking this
                // object's name.
                SingeltonBase<GamePlayController>.Instance.arrow.SetActive(false);
				GameObject.Find ("Destination").SetActive (false);
				Invoke ("LevelCompleteDelay", 4.0f);
			} else if (UserPrefs.currentLevel == 7) {
                // On level 7, arriving on foot only hides the arrow and Destination; the level is
                // not completed.
                SingeltonBase<GamePlayController>.Instance.arrow.SetActive(false);
				GameObject.Find ("Destination").SetActive (false);
			} else if (UserPrefs.currentLevel == 6 || UserPrefs.currentLevel == 8 || UserPrefs.currentLevel == 10 ||
                UserPrefs.currentLevel == 12 || UserPrefs.currentLevel == 14 || UserPrefs.currentLevel == 16 || UserPrefs.currentLevel == 18) {
				// Checkpoint levels start their checkpoints only at the object named StartPoint;
				// entering Destination does nothing for them here.
				if (gameObject.name.Equals ("StartPoint")) {
					GameObject.Find ("StartPoint").SetActive (false);
					FindObjectOfType<CheckPointsHandler> ().StartCheckPoints ();

				}

			} else if ((UserPrefs.currentLevel == 11 || UserPrefs.currentLevel == 13) && gameObject.name.Equals ("StartPoint")) {
				//Level 11 or 13 handling
                SingeltonBase<GamePlayController>.Instance.arrow.GetComponent<ArrowsHandler>().target = GameObject.Find("Destination").transform;
				// Levels 11 and 13 work in two steps: reaching StartPoint retargets the arrow and
				// hides StartPoint, then reaching Destination completes the level.
				GameObject.Find ("StartPoint").SetActive (false);


			} else if ((UserPrefs.currentLevel == 11 || UserPrefs.currentLevel == 13) && gameObject.name.Equals ("Destination")) {
                SingeltonBase<GamePlayController>.Instance.arrow.SetActive(false);
				GameObject.Find ("Destination").SetActive (false);
                SingeltonBase<GamePlayController>.Instance.tutorialManger.DisableBehvAndController();
				Invoke ("LevelCompleteDelay", 4.0f);

			}

		} else if (other.transform.CompareTag ("PlayerCollider")) {
			// Returns without any effect, as this is the last branch.
			return;
		}

	}

	/// <summary>
	/// Freezes the player in the same steps as NotificationsHandler.DoFail and hides the current
	/// level object; for example, level 13 hides gameLevels[12]. It then calls levelComplete one
	/// second later through LevelEnd.
	/// </summary>
	void LevelCompleteDelay ()
	{
        SingeltonBase<GamePlayController>.Instance.player.GetComponent<Opsive.ThirdPersonController.RigidbodyCharacterController>().enabled = false;
		SingeltonBase<GamePlayController>.Instance.player.GetComponent<Collider> ().enabled = false;
		SingeltonBase<GamePlayController>.Instance.player.GetComponent<Rigidbody> ().isKinematic = true;
        SingeltonBase<GamePlayController>.Instance.wallArrows.SetActive(false);
		FindObjectOfType<LevelsManager> ().gameLevels [UserPrefs.currentLevel - 1].SetActive (false);
        
        Invoke("LevelEnd", 1.0f);
	}
    void LevelEnd()
    {
        FindObjectOfType<GameplayScript>().levelComplete();
    }
}
