/*
 * Draws a line gizmo from this object to the assigned target in the inspector colour while the
 * object is selected. Nothing is drawn when no target is set.
 */
using UnityEngine;

public class LineGizmo : MonoBehaviour {
    [Header("Gizmo Property")]
    public Transform target;

    [Range(0, 2)] [Header("Color")]
    public float r = 1;
    [Range(0, 2)]
    public float g = 1;
    [Range(0, 2)]
    public float b = 1;
    [Range(0, 1)]
    public float alpha = 1;


    void OnDrawGizmosSelected()
    {
        if(target)
        {
            Gizmos.color = new Color(r, g, b, alpha);
            Gizmos.DrawLine(transform.position, target.position);
        }
    }

}
