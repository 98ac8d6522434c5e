// Stand-in for the ad network (AdMob is not to be had here). No ad is fetched or shown: loading
// marks an ad ready, an interstitial is only logged, and a reward video counts as watched in full
// and hands its reward to the game's own calls.
using UnityEngine;

public class AdManager_Admob : MonoBehaviour
{
    public static AdManager_Admob Instance;

    private bool interstitialReady;
    private bool rewardVideoReady;

    private void Awake()
    {
        Instance = this;
    }

    public void LoadInterstetial()
    {
        interstitialReady = true;
    }

    public void ShowVideo()
    {
        if (interstitialReady)
        {
            Debug.Log("Ad stand-in: interstitial shown");
            // Shown once; the next one is loaded.
            LoadInterstetial();
        }
    }

    public void LoadRewardVideo()
    {
        rewardVideoReady = true;
    }

    public bool CheckRewardVideoReady()
    {
        return rewardVideoReady;
    }

    /// <summary>
    /// Watched in full: the player revives and play resumes.
    /// </summary>
    public void ShowRewardVideoForResume()
    {
        Debug.Log("Ad stand-in: reward video watched, revive");
        AI.GameManager.Instance.Revive();
        AI.GameManager.Instance.StartGameafterRevive();
        LoadRewardVideo();
    }

    /// <summary>
    /// Watched in full: this win's gold is added again.
    /// </summary>
    public void ShowRewardVideoForDoubleCoin()
    {
        Debug.Log("Ad stand-in: reward video watched, double coin");
        AI.GameManager.Instance.AddDoubleCoin();
        LoadRewardVideo();
    }
}
