using UnityEngine;

public class HealthCube : MonoBehaviour
{

    public int healthval = 50;

    public HealthCube()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Fires only if one of the two colliders is a trigger.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            Destroy(this.gameObject);
        }
    }
}
