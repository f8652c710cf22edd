/*
 * Each setting has a default for a key that was never saved. Save writes every field back under
 * the key it was read from: booleans as 1 or 0 and the two star arrays as comma-separated text.
 * Until then, changes live only in memory.
 */
using UnityEngine;

/// <summary>
/// The player's progress and settings. They are read from PlayerPrefs on first use and written
/// back by Save.
/// </summary>
public static class UserPrefs
{
    public static int currentLevel = PlayerPrefs.GetInt("currentLevel", 1);
    public static int currentEpisode = PlayerPrefs.GetInt("currentEpisode", 1);
    // Stars per level, index currentLevel - 1: episode 1 and episode 2.
    public static int[] starsAgainstLevel = ReadStars("starsAgainstLevel");
    public static int[] starsAgainstLevel1 = ReadStars("starsAgainstLevel1");
    public static int totalCoins = PlayerPrefs.GetInt("totalCoins", 0);
    public static bool isSound = PlayerPrefs.GetInt("isSound", 1) == 1;
    public static bool isAudioDisabled = PlayerPrefs.GetInt("isAudioDisabled", 0) == 1;
    // 0 steer, 1 tilt, 2 touch.
    public static int accelerometerFactor = PlayerPrefs.GetInt("accelerometerFactor", 0);
    public static int unlockedEpisodeNumber = PlayerPrefs.GetInt("unlockedEpisodeNumber", 1);
    public static int currentFontEpisode = PlayerPrefs.GetInt("currentFontEpisode", 0);
    public static bool RateUsNeverClicked = PlayerPrefs.GetInt("RateUsNeverClicked", 0) == 1;

    /// <summary>
    /// Always gives 24 entries, whatever was saved: "3,1" gives 3, 1 and then 22 zeros, and saved
    /// entries past the 24th are dropped. A missing key, or a piece that is not a number, leaves 0
    /// in that place, since a failed TryParse writes 0.
    /// </summary>
    static int[] ReadStars(string key)
    {
        int[] stars = new int[24];
        string[] saved = PlayerPrefs.GetString(key, "").Split(',');
        for (int i = 0; i < stars.Length && i < saved.Length; i++)
            int.TryParse(saved[i], out stars[i]);
        return stars;
    }

    /// <summary>
    /// Writes the same keys and formats that the field initializers read, so a key renamed on only
    /// one side would read back as its default. PlayerPrefs.Save at the end flushes them to
    /// storage.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.SetInt("currentLevel", currentLevel);
        PlayerPrefs.SetInt("currentEpisode", currentEpisode);
        PlayerPrefs.SetString("starsAgainstLevel", string.Join(",", starsAgainstLevel));
        PlayerPrefs.SetString("starsAgainstLevel1", string.Join(",", starsAgainstLevel1));
        PlayerPrefs.SetInt("totalCoins", totalCoins);
        PlayerPrefs.SetInt("isSound", isSound ? 1 : 0);
        PlayerPrefs.SetInt("isAudioDisabled", isAudioDisabled ? 1 : 0);
        PlayerPrefs.SetInt("accelerometerFactor", accelerometerFactor);
        PlayerPrefs.SetInt("unlockedEpisodeNumber", unlockedEpisodeNumber);
        PlayerPrefs.SetInt("currentFontEpisode", currentFontEpisode);
        PlayerPrefs.SetInt("RateUsNeverClicked", RateUsNeverClicked ? 1 : 0);
        PlayerPrefs.Save();
    }
}
