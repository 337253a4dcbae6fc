// Stand-in for UnityEngine.Application, SystemLanguage, Screen, Time and Debug (Unity is not here):
// the data folder and logs go through Engine; the screen is 1080 x 1920; a frame is 1/60 s of game time.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath => Engine.DataPath;
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        // Settable so that tests can pick the device language (Engine.Reset sets English).
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static void OpenURL(string url) => Engine.Log("OpenURL: " + url);
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Time
    {
        public static float deltaTime => Engine.Dt;
        public static float fixedDeltaTime => Engine.Dt;
        public static float unscaledDeltaTime => Engine.Dt;
        public static float time => (float)Engine.Now;
        public static float unscaledTime => (float)Engine.Now;
        public static float realtimeSinceStartup => (float)Engine.Now;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message == null ? "Null" : message.ToString());
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Log(message);
        public static void LogWarning(object message, Object context) => Log(message);
        public static void LogError(object message) => Log(message);
        public static void LogError(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogException(Exception exception) => Log(exception);
    }
}
