/*
 * Holds an app key and a last rewarded-video time; Update does nothing.
 */
using System;
using UnityEngine;

public class IronSourceSDK : MonoBehaviour
{
    private string appKey = "YOUR_IRONSOURCE_APP_KEY";
    public DateTime lastRewardedVideoTime = new DateTime();

    void Update()
    {
    }
}
