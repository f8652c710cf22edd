/*
 * After each frame's updates, turns the object to face the target and then adds a fixed offset to
 * its local Euler angles. It does nothing while the target is null.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour
{
    public Transform target;
    public Vector3 anglesAdjustment;

    public LookAtTarget()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    void LateUpdate()
    {
        if (target == null)
            return;
        transform.LookAt(target);
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x + anglesAdjustment.x, transform.localEulerAngles.y + anglesAdjustment.y, transform.localEulerAngles.z + anglesAdjustment.z);
    }

    public void SetTarget(Transform target)
    {
        this.target = target;
    }
}
