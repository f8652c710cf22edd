using UnityEngine;

/// <summary>
/// Brings out the enemy at its spawn point once the level starts.
/// </summary>
public class EnemySpwanningHandler : MonoBehaviour
{
    public bool startLevel;
    public GameObject enemy;
    public Transform spawnPoint;
    bool spawned;

    void Update()
    {
        if (!startLevel || spawned)
            return;
        spawned = true;
        enemy.transform.position = spawnPoint.position;
        enemy.SetActive(true);
    }
}
