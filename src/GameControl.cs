using UnityEngine;

/// <summary>
/// The get-in and get-out vehicle buttons.
/// </summary>
public class GameControl : MonoBehaviour
{
    public GameObject getInVehicle, getOutVehicle;
    // Set by car levels whose countdown waits for the player to get into a vehicle.
    public static bool carTimeStarter;

    /// <summary>
    /// Puts the player into the nearest vehicle and, on a car level, starts the countdown.
    /// </summary>
    public void GetInVehicle()
    {
        GameObject player = SingeltonBase<GamePlayController>.Instance.player;
        GameObject nearest = null;
        foreach (GameObject vehicle in GameObject.FindGameObjectsWithTag("Vehicle"))
        {
            if (nearest == null || Vector3.Distance(vehicle.transform.position, player.transform.position) < Vector3.Distance(nearest.transform.position, player.transform.position))
                nearest = vehicle;
        }
        if (nearest == null)
            return;
        player.transform.parent = nearest.transform;
        SingeltonBase<GameManager>.Instance.gameplayScript.playerVehicle = nearest;
        SingeltonBase<GamePlayController>.Instance.inCarDone = true;
        getInVehicle.SetActive(false);
        getOutVehicle.SetActive(true);
        if (carTimeStarter)
        {
            SingeltonBase<GamePlayController>.Instance.notificationHandler.timeLevelStart = true;
            carTimeStarter = false;
        }
    }

    public void GetOutVehicle()
    {
        SingeltonBase<GamePlayController>.Instance.player.transform.parent = null;
        getOutVehicle.SetActive(false);
        getInVehicle.SetActive(true);
    }
}
