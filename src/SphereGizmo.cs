/*
 * Draws a solid sphere gizmo of the given radius at the object's position, in the inspector
 * colour, while the object is selected.
 */
using UnityEngine;

public class SphereGizmo : MonoBehaviour {
    [Range(0, 2)] [Header("Color")]
    public float r = 1;
    [Range(0, 2)]
    public float g = 1;
    [Range(0, 2)]
    public float b = 1;
    [Range(0, 1)]
    public float alpha = 1;
    [Header("Gizmo Property")]

    public float radius = 1;

    void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(r, g, b, alpha);
        Gizmos.DrawSphere(transform.position, radius);
    }

}
