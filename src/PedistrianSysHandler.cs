using UnityEngine;

/// <summary>
/// Keeps the pedestrian system active only while createPedistrians is set.
/// </summary>
public class PedistrianSysHandler : MonoBehaviour
{
    public bool createPedistrians;
    public GameObject pedistrianSystem;

    void Update()
    {
        if (pedistrianSystem.activeSelf != createPedistrians)
            pedistrianSystem.SetActive(createPedistrians);
    }
}
