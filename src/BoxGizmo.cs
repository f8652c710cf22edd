/*
 * Draws a solid box gizmo at the object's position in the inspector colour, only while the object
 * is selected in the editor.
 */
using UnityEngine;

public class BoxGizmo : MonoBehaviour {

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

    public float x_Size = 1;
    public float y_Size = 1;
    public float z_Size = 1;

    void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(r,g,b,alpha);
        // Gizmos.matrix is left at its default, so the box stays aligned to the world axes and
        // ignores the object's rotation and scale.
        Gizmos.DrawCube(transform.position, new Vector3(x_Size, y_Size, z_Size));
    }

}
