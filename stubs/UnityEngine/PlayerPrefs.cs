// Stand-in for UnityEngine.PlayerPrefs (Unity is not here): kept in memory, saved to playerprefs.txt
// (key TAB type TAB value per line) in Engine.DataPath on Save, read back by Load on Engine.Reset.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        static string FilePath => Path.Combine(Engine.DataPath, "playerprefs.txt");

        // As in Unity, a key read as another type than it was stored with gives the default.
        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value ?? "";
        public static void DeleteAll() => values.Clear();

        public static void Save()
        {
            if (Engine.DataPath == null) return;
            Directory.CreateDirectory(Engine.DataPath);
            var sb = new StringBuilder();
            foreach (var p in values)
            {
                string type = p.Value is int ? "int" : p.Value is float ? "float" : "string";
                string text = p.Value is float f ? f.ToString("R", inv) : System.Convert.ToString(p.Value, inv);
                sb.Append(p.Key).Append('\t').Append(type).Append('\t').Append(text).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }

        internal static void Load()
        {
            values.Clear();
            if (Engine.DataPath == null || !File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] f = line.Split('\t', 3);
                if (f.Length < 3) continue;
                values[f[0]] = f[1] == "int" ? int.Parse(f[2], inv) : f[1] == "float" ? float.Parse(f[2], inv) : f[2];
            }
        }
    }
}
