using UnityEngine;

/// <summary>
/// The gameplay scene's shared references and flags.
/// </summary>
public class GamePlayController : SingeltonBase<GamePlayController>
{
    public GameObject player;
    public GameControl gameControl;
    public ThumbControl thumb;
    public bool isEmergency;
    public LevelsManager levelsManager;
    public TutorialManager tutorialManger;
    public CreateAI aiCreate;
    public AIContoller aiController;
    public NotificationsHandler notificationHandler;
    public GameObject currentStartPoint, currentDestination, currentCheckpoints;
    public GameObject arrow, carArrow, wallArrows;
    public GameObject bikeToRob, carToRob;
    // Set once the player has got into a vehicle.
    public bool inCarDone;
}
