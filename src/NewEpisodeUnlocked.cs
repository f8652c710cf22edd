/*
 * Shows the new-episode popup and, when it is confirmed, unlocks an episode on the carousel menu,
 * chosen from the current font episode.
 */
using UnityEngine;

public class NewEpisodeUnlocked : MonoBehaviour {

    public UILabel lblEpisodeName;
	// Use this for initialization
	void Start () {
        if (UserPrefs.unlockedEpisodeNumber == 2)
        {
            // The label is cleared for episode numbers 2 and 3. Other numbers leave the text set
            // in the scene.
            lblEpisodeName.text = string.Empty;
        }
        else if (UserPrefs.unlockedEpisodeNumber == 3)
        {
            lblEpisodeName.text = string.Empty;
        }
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void LevelUnlockedOk()
    {
        // Font episode 0, or any value above 2, unlocks nothing. Value 1 unlocks episode 3 and
        // value 2 unlocks episode 2. In each case the overlay is refreshed after the unlock.
        if (UserPrefs.currentFontEpisode == 0)
        { 
        }
        else if (UserPrefs.currentFontEpisode == 1)
        {
            GameObject.FindGameObjectWithTag("CarouselMenu").GetComponent<CarouselEventListenerNew>().UnlockEpisdoe(3);
            GameObject.FindGameObjectWithTag("CarouselMenu").GetComponent<CarouselEventListenerNew>().updateOverlay();
        }
        else if (UserPrefs.currentFontEpisode == 2)
        {
            GameObject.FindGameObjectWithTag("CarouselMenu").GetComponent<CarouselEventListenerNew>().UnlockEpisdoe(2);
            GameObject.FindGameObjectWithTag("CarouselMenu").GetComponent<CarouselEventListenerNew>().updateOverlay();
        }
    }
}
