/*
 * Draws a camera-style frustum gizmo from the object's position in the inspector colour while the
 * object is selected.
 */
using UnityEngine;

public class CameraFrustrum : MonoBehaviour {
    public float minRange = 0;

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

    public float fov = 1;
    public float maxRange = 2;
    public float ratio = 1;

    void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(r, g, b, alpha);
        // minRange and maxRange are the near and far plane distances, fov is in degrees, and ratio
        // is the width-to-height aspect.
        Gizmos.DrawFrustum(transform.position, fov, maxRange, minRange, ratio);
    }

}
