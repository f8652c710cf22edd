using UnityEngine;

/// <summary>
/// The on-screen thumb stick.
/// </summary>
public class ThumbControl : MonoBehaviour
{
    public bool pressed;

    /// <summary>
    /// Releases a held press.
    /// </summary>
    public void PointerUp()
    {
        pressed = false;
    }
}
