// Stand-in for the AppLovin Unity plugin (global class AppLovin): ads are ready once loaded; showing
// one sends its events at once by SendMessage("onAppLovinEventReceived", event) to every live object
// bearing a name that was set as a listener.
using System.Collections.Generic;
using UnityEngine;

public static class AppLovin
{
    static readonly List<string> listeners = new List<string>();
    static bool interstitialReady, rewardedReady, hooked;

    static void Hook()
    {
        if (hooked) return;
        hooked = true;
        Engine.AddResetHook(() =>
        {
            listeners.Clear();
            interstitialReady = rewardedReady = hooked = false;
        });
    }

    /// <summary>
    /// In this stub InitializeSdk only registers the reset hook and sets up no SDK, unlike
    /// AppLovin, where it initializes the native SDK.
    /// </summary>
    public static void InitializeSdk()
    {
        Hook();
    }

    public static void SetUnityAdListener(string gameObjectToNotify)
    {
        Hook();
        if (!listeners.Contains(gameObjectToNotify)) listeners.Add(gameObjectToNotify);
    }

    public static void PreloadInterstitial()
    {
        Hook();
        interstitialReady = true;
        Send("LOADEDINTER");
    }

    public static void LoadRewardedInterstitial()
    {
        Hook();
        rewardedReady = true;
    }

    public static bool HasPreloadedInterstitial() => interstitialReady;

    public static bool IsIncentInterstitialReady() => rewardedReady;

    public static void ShowInterstitial()
    {
        interstitialReady = false;
        Send("DISPLAYEDINTER");
        Send("VIDEOSTOPPED");
        Send("HIDDENINTER");
    }

    public static void ShowRewardedInterstitial()
    {
        rewardedReady = false;
        Send("REWARDAPPROVEDINFO");
        Send("HIDDENREWARDED");
    }

    static void Send(string ev)
    {
        List<GameObject> targets = new List<GameObject>();
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
            if (listeners.Contains(t.gameObject.name)) targets.Add(t.gameObject);
        foreach (GameObject go in targets)
            if (go != null) go.SendMessage("onAppLovinEventReceived", ev, SendMessageOptions.DontRequireReceiver);
    }
}
