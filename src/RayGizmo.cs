/*
 * Draws a ray gizmo along the object's forward axis in the inspector colour while the object is
 * selected. Its length is in world units, because TransformDirection ignores scale.
 */
using UnityEngine;

public class RayGizmo : MonoBehaviour {
    [Header("Color")]
    [Range(0, 2)]
    public float r = 1;
    [Range(0, 2)]
    public float g = 1;
    [Range(0, 2)]
    public float b = 1;
    [Range(0, 1)]
    public float alpha = 1;
    [Header("Gizmo Property")]

    public float length = 2;

    void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(r, g, b, alpha);
        Vector3 direction = transform.TransformDirection(Vector3.forward) * length;
        Gizmos.DrawRay(transform.position, direction);
    }

}
