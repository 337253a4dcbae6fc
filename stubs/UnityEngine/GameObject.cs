// Stand-in for UnityEngine.GameObject (Unity is not here): a named, tagged object holding a Transform
// and components; activation runs Awake/OnEnable/OnDisable, Find looks through the live scene objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool m_Active = true, dormant, isAsset, dontDestroy, destroying;

        /// <summary>
        /// Any tag string is accepted, unlike Unity, which throws for an undefined tag.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { go = this });
            Engine.Register(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => m_Active;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent_)
                    if (!t.go.m_Active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value || destroyed) return;
            bool before = activeInHierarchy;
            m_Active = value;
            bool after = activeInHierarchy;
            if (!before && after) Engine.WakeTree(this);
            else if (before && !after) Engine.SleepTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType);

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (c is T t) list.Add(t);
            return list.ToArray();
        }
        /// <summary>
        /// The options are ignored: a missing receiver is never reported.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.SendMessage(this, methodName, value);

        // Active objects of the loaded scenes only, by name.
        public static GameObject Find(string name)
        {
            // Only names match here, so a path with '/' finds nothing, unlike Unity, which then
            // walks the hierarchy.
            foreach (GameObject g in Engine.objects.ToArray())
                if (!g.destroyed && g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }

    public enum SendMessageOptions { DontRequireReceiver = 1 }
}
