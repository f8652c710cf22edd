using UnityEngine;

/// <summary>
/// Shows, hides and destroys the HUD, and shows the menu background. A destroyed HUD is left alone.
/// </summary>
public class SubMenusManager : MonoBehaviour
{
    public GameObject hud, background;

    public void DisableHud()
    {
        if (hud)
            hud.SetActive(false);
    }

    public void EnableHud()
    {
        if (hud)
            hud.SetActive(true);
    }

    public void DestroyHud()
    {
        Destroy(hud);
    }

    public void EnableBackground()
    {
        if (background)
            background.SetActive(true);
    }
}
