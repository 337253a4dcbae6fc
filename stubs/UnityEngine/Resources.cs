// Stand-in for UnityEngine.Resources (Unity is not here): prefabs come from Engine.LoadPrefab; PNG files under
// Engine.ResourcesPath give Texture2D/Sprite (the PNG's own pixel size, 100 pixels per unit), WAV files AudioClip.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                GameObject prefab = Engine.LoadPrefab(path);
                if (prefab != null) return prefab;
            }
            // Only a .png or .wav at the path is tried, PNG first; Unity loads any imported asset
            // type found there.
            string file = Path.Combine(Engine.ResourcesPath, path);
            if (File.Exists(file + ".png")) return FromFile(file + ".png", type);
            if (File.Exists(file + ".wav")) return FromFile(file + ".wav", type);
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            string dir = Path.Combine(Engine.ResourcesPath, path);
            if (!Directory.Exists(dir)) return list.ToArray();
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
                if (FromFile(f, typeof(T)) is T t) list.Add(t);
            return list.ToArray();
        }

        // A PNG gives a Texture2D, or its Sprite when a Sprite is asked for; a WAV gives an AudioClip.
        static Object FromFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".wav")
                return type.IsAssignableFrom(typeof(AudioClip)) ? Cached(file, () => AudioClip.FromWav(file)) : null;
            if (ext != ".png") return null;
            if (type == typeof(Sprite))
                return Cached(file + "#sprite", () =>
                {
                    Texture2D t = Texture(file);
                    return Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f), 100);
                });
            return type.IsAssignableFrom(typeof(Texture2D)) ? Texture(file) : null;
        }

        static Texture2D Texture(string file) => (Texture2D)Cached(file, () =>
        {
            var head = new byte[24];
            using (FileStream s = File.OpenRead(file)) s.ReadExactly(head);
            int w = head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19];
            int h = head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23];
            return new Texture2D(w, h) { name = Path.GetFileNameWithoutExtension(file) };
        });

        static Object Cached(string key, Func<Object> make)
        {
            if (!cache.TryGetValue(key, out Object o)) cache[key] = o = make();
            return o;
        }
    }
}
