// Stand-in for the TalkingData SDKs (global classes TalkingDataGA and TalkingDataPlugin): each call
// is logged, nothing is sent.
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnStart(string appID, string channelId) => Engine.Log("TalkingData: GA OnStart " + appID + " " + channelId);

    public static void OnEnd() => Engine.Log("TalkingData: GA OnEnd");
}

public static class TalkingDataPlugin
{
    public static void SessionStarted(string appKey, string channelId) => Engine.Log("TalkingData: SessionStarted " + appKey + " " + channelId);

    public static void SessionStoped() => Engine.Log("TalkingData: SessionStoped");

    public static void SetExceptionReportEnabled(bool enable) => Engine.Log("TalkingData: SetExceptionReportEnabled " + enable);
}
