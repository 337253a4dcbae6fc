// Stand-in for UnityEngine.Application, SystemLanguage, Screen, Time and Debug (Unity is not here):
// the data folder and logs go through Engine; the screen is 1080 x 1920; a frame is 1/60 s of game time.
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
        Chinese, English, French, German, Italian, Japanese, Russian, ChineseSimplified, ChineseTraditional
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
        public static float time => (float)Engine.Now;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message == null ? "Null" : message.ToString());
    }
}
