using UnityEngine;

/// <summary>
/// Turns the arrow to face its target every frame.
/// </summary>
public class ArrowsHandler : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        if (target)
            transform.LookAt(target);
    }
}
