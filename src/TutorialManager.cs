using UnityEngine;
using UnityEngine.UI;
using BehaviorDesigner.Runtime;
using Opsive.ThirdPersonController;

/// <summary>
/// The tutorial panel, the XP bar, the phone hint and the level's NPCs.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public Image gameXP;
    public GameObject phoneDirection;
    public GameObject tutorialPanel;
    public GameObject[] npcs;

    public void ShowTutorialAgain()
    {
        tutorialPanel.SetActive(true);
    }

    /// <summary>
    /// The tutorial's point was reached.
    /// </summary>
    public void ReachDone()
    {
        tutorialPanel.SetActive(false);
    }

    /// <summary>
    /// Stops the NPCs' behaviour trees and character controllers.
    /// </summary>
    public void DisableBehvAndController()
    {
        foreach (GameObject npc in npcs)
        {
            npc.GetComponent<BehaviorTree>().enabled = false;
            npc.GetComponent<RigidbodyCharacterController>().enabled = false;
        }
    }
}
