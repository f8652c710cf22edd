using UnityEngine;

/// <summary>
/// Leads the player through a level's checkpoints, one shown at a time, and then to the
/// destination.
/// </summary>
public class CheckPointsHandler : MonoBehaviour
{
    public GameObject[] checkPoints;
    int current;

    public void StartCheckPoints()
    {
        current = 0;
        ShowCurrent();
    }

    void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player") && !other.CompareTag("Vehicle"))
            return;
        if (current >= checkPoints.Length || !checkPoints[current].activeSelf)
            return;
        checkPoints[current].SetActive(false);
        current++;
        ShowCurrent();
    }

    /// <summary>
    /// Shows the current checkpoint, or the destination after the last one, and points the arrow
    /// at it.
    /// </summary>
    void ShowCurrent()
    {
        GameObject target = current < checkPoints.Length ? checkPoints[current] : SingeltonBase<GamePlayController>.Instance.currentDestination;
        target.SetActive(true);
        SingeltonBase<GamePlayController>.Instance.arrow.GetComponent<ArrowsHandler>().target = target.transform;
    }
}
