using UnityEngine;

/// <summary>
/// The episode carousel: each locked episode has an overlay.
/// </summary>
public class CarouselEventListenerNew : MonoBehaviour
{
    // One per episode, episode 1 first.
    public GameObject[] lockOverlays;

    public void UnlockEpisdoe(int episode)
    {
        UserPrefs.unlockedEpisodeNumber = episode;
        UserPrefs.Save();
    }

    /// <summary>
    /// Hides the overlays of the unlocked episodes.
    /// </summary>
    public void updateOverlay()
    {
        for (int i = 0; i < lockOverlays.Length; i++)
            lockOverlays[i].SetActive(i + 1 > UserPrefs.unlockedEpisodeNumber);
    }
}
