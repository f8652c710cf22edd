using UnityEngine;

/// <summary>
/// The gameplay HUD.
/// </summary>
public class HUDMenuEventListner : MonoBehaviour
{
}
