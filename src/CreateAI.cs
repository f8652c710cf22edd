using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Takes traffic cars from the object pool while createVehicles is set and fewer than the cap are
/// out, and returns the extra ones when the cap drops.
/// </summary>
public class CreateAI : MonoBehaviour
{
    public bool createVehicles;
    public string vehicleName = "TrafficCar";
    List<GameObject> vehicles = new List<GameObject>();

    void Update()
    {
        int maxVehicles = GetComponent<AIContoller>().maxVehicles;
        while (createVehicles && vehicles.Count < maxVehicles)
        {
            GameObject vehicle = ObjectPoolNew.instance.GetObjectForType(vehicleName, true, transform.position);
            if (vehicle == null)
                break;
            vehicles.Add(vehicle);
        }
        while (vehicles.Count > maxVehicles)
        {
            ObjectPoolNew.instance.PoolObject(vehicles[vehicles.Count - 1]);
            vehicles.RemoveAt(vehicles.Count - 1);
        }
    }
}
