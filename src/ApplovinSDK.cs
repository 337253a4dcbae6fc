/*
 * Wraps an ad SDK. On wake it stores itself as the shared Instance, starts the SDK and queues one
 * interstitial and one rewarded ad. The show methods play an ad only when one is ready; otherwise
 * they do nothing. Ad events arrive as strings. When an ad finishes, the play time and a growing
 * waiting span are recorded on SDKManager. When an ad is hidden or fails to load, it is loaded
 * again so the next show call finds one ready.
 */
using System;
using UnityEngine;

public class ApplovinSDK : MonoBehaviour
{
    public static ApplovinSDK Instance;

    private void Awake()
    {
        // Each new instance overwrites Instance, so other code reaches whichever one woke last.
        Instance = this;
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();
        AppLovin.LoadRewardedInterstitial();
        // Registers this GameObject's name with the SDK as the target of its event callbacks.
        AppLovin.SetUnityAdListener(gameObject.name);
    }

    public void ShowInterstitialAds()
    {
        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
        }
    }

    public void ShowRewardAds()
    {
        if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Branches are tested top to bottom and only the first match runs. Every branch except the
    /// LOADINTERFAILED one matches by substring.
    /// </summary>
    private void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            SDKManager.Instance.LookAtAd();
            SDKManager.Instance.lastRewardPlayTime = DateTime.Now;
            // The cap is tested before adding, so 175 becomes 185 and growth then stops.
            if (SDKManager.Instance.lastRewardPlaySpan < 180)
            {
                SDKManager.Instance.lastRewardPlaySpan += 10;
            }
        }
        else if (ev.Contains("VIDEOSTOPPED"))
        {
            SDKManager.Instance.LookAtAd();
            SDKManager.Instance.lastAdvertisingPlayTime = DateTime.Now;
            if (SDKManager.Instance.lastAdvertisingPlaySpan < 360)
            {
                SDKManager.Instance.lastAdvertisingPlaySpan += 10;
            }
        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {
            AppLovin.LoadRewardedInterstitial();
        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            AppLovin.LoadRewardedInterstitial();
        }
        else if (ev.Contains("DISPLAYEDINTER"))
        {
        }
        else if (ev.Contains("HIDDENINTER"))
        {
            AppLovin.PreloadInterstitial();
        }
        else if (ev.Contains("LOADEDINTER"))
        {
        }
        else if (string.Equals(ev, "LOADINTERFAILED"))
        {
            AppLovin.PreloadInterstitial();
        }
        else if (ev.Contains("OPENEDFULLSCREEN"))
        {
        }
        else if (ev.Contains("CLOSEDFULLSCREEN"))
        {
        }
        else if (ev.Contains("LEFTAPPLICATION"))
        {
        }
        else if (ev.Contains("DISPLAYFAILED"))
        {
        }
    }
}
