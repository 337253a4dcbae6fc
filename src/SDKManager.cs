using cn.sharesdk.unity3d;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SDKManager : MonoBehaviour
{
    //Sdk
    public IronSourceSDK ironSourceSDK;
    public YomobSDK yomobSDK;
    public TDSDK tdSDK;
    public ApplovinSDK applovinSDK;
    ShareSDK shareSDK;


    static SDKManager sdkManager;
    public static SDKManager Instance
    {
        get { return sdkManager; }
    }
    [HideInInspector]
    public DateTime lastRewardPlayTime = new DateTime();//上一次看视频时间
    [HideInInspector]
    public DateTime lastAdvertisingPlayTime = new DateTime();//上一次看实体广告时间
    [HideInInspector]
    public int lastRewardPlaySpan = 90;//看视频间隔时间
    [HideInInspector]
    public int lastAdvertisingPlaySpan = 180;//看实体广告间隔时间
    private void Awake()
    {
        shareSDK = GetComponent<ShareSDK>();
        shareSDK.shareHandler = ShareResultHandler;
        // MinValue means the first reward video is treated as long overdue. The interstitial timer
        // starts at launch, so the first one waits its full span.
        lastRewardPlayTime = DateTime.MinValue;
        lastAdvertisingPlayTime = DateTime.Now;
    }
    void Start()
    {
        // Instance is assigned in Start, so it is still null while other objects run Awake.
        sdkManager = this;
    }

    void Update()
    {

    }
    /// <summary>
    /// 看广告
    /// </summary>
    public void LookAtAd()
    {
        PlayerPrefs.SetInt(Config.Mission.LookAtVideoTimesToday, PlayerPrefs.GetInt(Config.Mission.LookAtVideoTimesToday) + 1);
        // MissionSuccess is called on every view from the 10th one onward.
        if (PlayerPrefs.GetInt(Config.Mission.LookAtVideoTimesToday) >= 10)
        {
            UIManager.Instance.OpenUI<MissionUI>(Config.UIPrefab.MissionUI).MissionSuccess(RandomMissionType.LookAtVideo10Times);
        }
    }


    /// <summary>
    /// 分享回调函数
    /// </summary>
    /// <param name="reqID"></param>
    /// <param name="state"></param>
    /// <param name="type"></param>
    /// <param name="result"></param>
    private void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            UIManager.Instance.OpenUI<MissionUI>(Config.UIPrefab.MissionUI).MissionSuccess(ShareType.Share);
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    public void Share()
    {
        StartCoroutine(Share_IE());
    }
    IEnumerator Share_IE()
    {
        GameObject share = Instantiate(Resources.Load<GameObject>(Config.Path.Share));
        // Waits until the share overlay has rendered before capturing the screen.
        yield return new WaitForEndOfFrame();
        // The screenshot is read from persistentDataPath, where Unity writes a relative screenshot
        // name on mobile. It is written after a later frame renders, so the last one is deleted
        // and the new one waited for, with the overlay still shown.
        string path = Application.persistentDataPath + "/" + "share.png";
        System.IO.File.Delete(path);
        ScreenCapture.CaptureScreenshot("share.png");
        while (!System.IO.File.Exists(path)) yield return null;
        ShareContent content = new ShareContent();
        content.SetImagePath(path);
        content.SetShareType(ContentType.Image);
        shareSDK.ShowPlatformList(null, content, 100, 100);
        // The overlay is removed only after the platform list has been requested.
        Destroy(share);
    }
}
