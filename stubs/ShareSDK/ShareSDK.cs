// Stand-in for ShareSDK (cn.sharesdk.unity3d): ShowPlatformList answers the handler at once: Success
// when the content's image file exists, else Fail with "msg" and "stack" in the data.
using System.Collections;
using System.IO;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

    public enum ResponseState { Success = 1, Fail = 2, Cancel = 3 }

    public enum PlatformType { Unknown = 0 }

    public class ContentType
    {
        public const int Image = 2;
    }

    public class ShareContent
    {
        internal string imagePath;

        public void SetImagePath(string imagePath) => this.imagePath = imagePath;

        public void SetShareType(int shareType) { }
    }

    public class ShareSDK : MonoBehaviour
    {
        public EventHandler shareHandler;
        int lastReqID;

        // The chosen platform is the first of the list, or Unknown when no list is given.
        public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            int reqID = ++lastReqID;
            PlatformType type = platforms != null && platforms.Length > 0 ? platforms[0] : PlatformType.Unknown;
            Hashtable data = new Hashtable();
            bool ok = content.imagePath != null && File.Exists(content.imagePath);
            if (!ok)
            {
                data["msg"] = "image file not found: " + content.imagePath;
                data["stack"] = "ShareSDK.ShowPlatformList";
            }
            shareHandler?.Invoke(reqID, ok ? ResponseState.Success : ResponseState.Fail, type, data);
            return reqID;
        }
    }
}
