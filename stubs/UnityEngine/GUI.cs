// Stand-in for UnityEngine.GUIStyle and GUILayout (Unity's immediate-mode GUI is not here):
// nothing is drawn; a label prints its text when the text changes.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUILayout
    {
        static string shown = string.Empty;

        public static void Label(string text, GUIStyle style)
        {
            if (text == shown) return;
            shown = text;
            Engine.Log("GUI: " + text);
        }
    }
}
