using UnityEngine;

/// <summary>
/// The traffic cap.
/// </summary>
public class AIContoller : MonoBehaviour
{
    public int maxVehicles;
}
