/*
 * Starts analytics with a channel ID chosen in the inspector and keeps the object across scene
 * loads. The app session stops and restarts as the app pauses and resumes.
 */
using UnityEngine;

public class TDSDK : MonoBehaviour
{
    public enum _Channel
    {
        GooglePlay,
        TapTap,
        _4399,
        HYKB,
    }

    private string channelID;

    public _Channel _channel;

    private string gameAnalyticsID = "YOUR_TALKINGDATA_GAME_APP_ID";
    
    private string appAnalyticsID = "YOUR_TALKINGDATA_APP_ID";
    
    /// <summary>
    /// Static, so only the first instance to wake starts sessions; later copies return at once.
    /// </summary>
    private static bool init = false;
    private void Awake()
    {
        if (init)
            return;
        init = true;
        #region 渠道ID获取

        // Maps the chosen enum value to the channel string sent with both sessions.
        if (_channel == _Channel.GooglePlay)
        {
            channelID = "GooglePlay";
        }
        else if (_channel == _Channel.TapTap)
        {
            channelID = "TapTap";
        }
        else if (_channel == _Channel._4399)
        {
            channelID = "4399";
        }
        else if (_channel == _Channel.HYKB)
        {
            channelID = "hykb";
        }

        #endregion


        TalkingDataGA.OnStart(gameAnalyticsID, channelID);
        TalkingDataPlugin.SessionStarted(appAnalyticsID, channelID);
        // Exception reporting is turned on together with the session.
        TalkingDataPlugin.SetExceptionReportEnabled(true);

        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy()
    {
        TalkingDataGA.OnEnd();
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            TalkingDataPlugin.SessionStoped();
        }
        else
        {
            //App launch
            TalkingDataPlugin.SessionStarted(appAnalyticsID, channelID);
        }
    }
}
