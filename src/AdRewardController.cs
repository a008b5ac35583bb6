/*
 * Wraps the ads layer reached through KWCore.Umbrella: it shows banners, interstitials and
 * rewarded videos, and polls a web request to track internet connectivity. In the rewarded flow,
 * ShowRewardAd turns off the event system, the ads callback sets _rewardOk, and RewardCompleted
 * raises VideoCompleted and then clears all its subscribers. The polling coroutine starts in Awake
 * and loops until the object is destroyed, raising InternetChanges when the state flips.
 */
using KWAds.Ads;
using KWCore;
using System;
using System.Collections;
using Store;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

public class AdRewardController : MonoSingleton<AdRewardController>
{
    /// <summary>
    /// Static and false until the first poll finishes, so ShowRewardAd opens the no-connection
    /// window before then.
    /// </summary>
    public static bool InternetConnection;
    public static bool RewardAvailable;
    private bool _rewardOk;

    public event Action<bool> InternetChanges;
    public event Action<bool> VideoCompleted; 

    private void Awake()
    {
        CheckConnection();
    }

    public virtual void ShowBannerAd(bool enable)
    {
        // Banner calls are skipped when the stored "TestF" preference equals 2932, and
        // interstitials below follow the same rule.
        if (PlayerPrefs.GetInt("TestF") != 2932)
            KWCore.Umbrella.Instance.Ads.SetBannerAdsEnabled(enable);
    }
    public virtual void ShowInterstitialAd(string type)
    {
        if (PlayerPrefs.GetInt("TestF") != 2932)
        {
            if (isAvailableInterst(type))
            {
                KWCore.Umbrella.Instance.Ads.ShowInterstitialAd(type);
                Invoke(nameof(EnableTouch), 2f);
            }
        }
    }

    public bool ShowRewardAd(ListRewardAds type)
    {
        if (!InternetConnection)
        {
            MonoSingleton<NoConnectionController>.Single.OpenWindow();
            return false;
        }

        if (KWCore.Umbrella.Instance.Ads.CanShowRewardAd(type.ToString()))
        {
            // Cleared before each show so that a success left over from an earlier video cannot
            // grant this reward.
            _rewardOk = false;
            KWCore.Umbrella.Instance.Ads.ShowRewardAd(type.ToString(), result =>
            {
                switch (result)
                {
                    case AdsManager.VideoResult.Skipped:
                        break;
                    case AdsManager.VideoResult.Failed:
                        break;
                    case AdsManager.VideoResult.Ok:
                        _rewardOk = true;
                        break;
                }

                RewardCompleted();
            });
            // Input stays off while the video plays, and this timed call restores it after three
            // seconds even if the callback never arrives.
            Invoke(nameof(EnableTouch), 3f);
            Constant.EventSystem.SetActive(false);
            return true;
        }

        return false;
    }

    void EnableTouch()
    {
        Constant.EventSystem.SetActive(true);
    }

    void RewardCompleted()
    {
        if (_rewardOk)
        {
            VideoCompleted.SafeInvoke(true);
            _rewardOk = false;
        }
        EnableTouch();
        // Skipped or failed videos also drop every handler without invoking it, so callers must
        // subscribe again before each ShowRewardAd.
        VideoCompleted = null;
    }

    public bool isAvailableInterst(string type)
    {
        return KWCore.Umbrella.Instance.Ads.CanShowInterstitialAd(type);
    }

    public bool isAvailableReward(ListRewardAds type)
    {
        // Offline reports true, so a caller that then calls ShowRewardAd gets the no-connection
        // window instead.
        if (!InternetConnection)
            return true;
        // Only this method updates RewardAvailable, which the polling loop reads.
        RewardAvailable = KWCore.Umbrella.Instance.Ads.CanShowRewardAd(type.ToString());
        return RewardAvailable;
    }

    protected override void OnDestroy()
    {
        // Stops the endless polling loop along with any other coroutines.
        StopAllCoroutines();
        base.OnDestroy();
    }


    public void CheckConnection()
    {
        StartCoroutine("checkInternetConnection");
    }


    IEnumerator checkInternetConnection()
    {
        while (true)
        {
            UnityWebRequest www = null;
            try
            {
                www = UnityWebRequest.Get("https://google.com");
                www.timeout = 5;

                yield return www.SendWebRequest();

                // Any request error, including the five-second timeout, counts as offline.
                var status = (www.error == null);
                if (InternetConnection != status)
                {
                    InternetConnection = status;
                    InternetChanges.SafeInvoke(status);
                }
                // While online and the last check found no reward ad, this fires on every poll
                // once double_game_over becomes showable, so listeners can refresh.
                if (InternetConnection && !RewardAvailable && KWCore.Umbrella.Instance.Ads.CanShowRewardAd(ListRewardAds.double_game_over.ToString()))
                {
                    InternetChanges.SafeInvoke(status);
                }
                
            }
            finally
            {
                if (www != null) www.Dispose();
            }
            // Uses real time, so polling continues even when Time.timeScale is zero.
            yield return new WaitForSecondsRealtime(0.6f);
        }
    }
}
