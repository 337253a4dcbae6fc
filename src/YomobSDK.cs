/*
 * Ad callbacks that record on SDKManager when a rewarded or interstitial ad last played. They
 * widen its waiting span by 10, up to 180 for rewards and 360 for interstitials.
 */
using System;
using UnityEngine;

public class YomobSDK : MonoBehaviour
{
    public string appID = "YOUR_YOMOB_APP_ID";
    public string rewardVideo = "YOUR_YOMOB_REWARD_SCENE_ID";
    public string advertisingVideo = "YOUR_YOMOB_INTERSTITIAL_SCENE_ID";

    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnDestroy()
    {
    }

    public void rewardVideoShowCallback()
    {
        SDKManager.Instance.lastRewardPlayTime = DateTime.Now;
        if (SDKManager.Instance.lastRewardPlaySpan < 180)
        {
            SDKManager.Instance.lastRewardPlaySpan += 10;
        }
    }


    public void advertisingShowCallback()
    {
        SDKManager.Instance.lastAdvertisingPlayTime = DateTime.Now;
        // The cap is tested before adding, so 355 becomes 365 and growth then stops.
        if (SDKManager.Instance.lastAdvertisingPlaySpan < 360)
        {
            SDKManager.Instance.lastAdvertisingPlaySpan += 10;
        }
    }
}
