using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows ads. A rewarded ad watched to the end either completes a revive or gives the free coins.
/// </summary>
public class UnityAdsHelper : MonoBehaviour
{
    public static bool isRewardedAd;
    public const int freeCoinsReward = 500;

    public static void ShowAd(string placement)
    {
        Advertisement.Show(placement, new ShowOptions { resultCallback = HandleShowResult });
    }

    static void HandleShowResult(ShowResult result)
    {
        if (result != ShowResult.Finished || !isRewardedAd)
            return;
        isRewardedAd = false;
        // A revive is completed by the reload that follows the ad.
        if (SingeltonBase<GameManager>.Instance.isRevive)
        {
            SingeltonBase<GameManager>.Instance.isRevive = false;
        }
        else
        {
            UserPrefs.totalCoins += freeCoinsReward;
            UserPrefs.Save();
        }
    }
}
