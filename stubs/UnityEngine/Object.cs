// Stand-in for UnityEngine.Object (Unity is not here): Unity's null rule for destroyed objects,
// Destroy (deferred to the end of the frame), DontDestroyOnLoad, Instantiate (clones a hierarchy with
// its components' fields, references into the clone remapped) and FindObject(s)OfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] int id = ++nextId;
        [NonSerialized] string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && this == null;
        public override int GetHashCode() => id;

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.transform.root.gameObject.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        public static Object FindObjectOfType(Type type) { var all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) found.Add(g);
                foreach (Component c in g.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }

        // Instantiate: the clone of a GameObject (or of a component's GameObject, returning the cloned
        // component), at the original's world pose, or at its local pose under the given parent.
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, position, rotation);

        static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root = CloneTree(src, null, map, pairs);
            foreach (var (a, b) in pairs) CopyFields(a, b, map);
            root.name = src.name + "(Clone)";
            Transform t = root.transform, st = src.transform;
            if (pos.HasValue)
            {
                t.position = pos.Value;
                t.rotation = rot.Value;
            }
            else if (parent != null) t.SetParentCore(parent, false);
            else
            {
                t.m_LocalPosition = st.position;
                t.m_LocalRotation = st.rotation;
            }
            if (!Engine.loading && Engine.assetDepth == 0 && root.activeInHierarchy) Engine.WakeTree(root);
            return map[original] as Object;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.m_Active = src.m_Active;
            Transform st = src.transform, t = g.transform;
            if (st.GetType() != typeof(Transform))
            {
                t = (Transform)Activator.CreateInstance(st.GetType(), true);
                t.go = g;
                g.components[0] = t;
            }
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            if (parent != null) { t.parent_ = parent; parent.children.Add(t); }
            map[src] = g;
            map[st] = t;
            pairs.Add((st, t));
            for (int i = 1; i < src.components.Count; i++)
            {
                Component sc = src.components[i];
                var c = (Component)Activator.CreateInstance(sc.GetType(), true);
                c.go = g;
                g.components.Add(c);
                if (sc is Behaviour sb) ((Behaviour)c).m_Enabled = sb.m_Enabled;
                if (c is MonoBehaviour mb && !g.isAsset) Engine.behaviours.Add(mb);
                map[sc] = c;
                pairs.Add((sc, c));
            }
            foreach (Transform child in st.children.ToArray()) CloneTree(child.gameObject, t, map, pairs);
            return g;
        }

        static bool IsEngineBase(Type t) => t == typeof(object) || t == typeof(Object) || t == typeof(Component)
            || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);

        // Copies the instance fields of src into dst through the class chain, down to the engine's
        // own base classes; delegates and [NonSerialized] fields are left as dst has them.
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            // All instance fields are copied here, private ones without SerializeField too, unlike
            // Unity's Instantiate, which copies only serialized fields and leaves the rest at
            // their initial values.
            for (Type t = src.GetType(); !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !IsDelegate(f.FieldType) && TryCopy(f.GetValue(src), map, out object v))
                        f.SetValue(dst, v);
        }

        static bool IsDelegate(Type t) => typeof(Delegate).IsAssignableFrom(t)
            || (t.IsArray && IsDelegate(t.GetElementType()))
            || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && IsDelegate(t.GetGenericArguments()[0]));

        // False: leave the clone's own value (runtime-only things: delegates, coroutines, System
        // collections other than List<>, compiler-generated objects).
        static bool TryCopy(object v, Dictionary<object, object> map, out object copy)
        {
            copy = v;
            // Null is copied as null here, though Unity's serializer puts a new instance in a null
            // field of a serializable class type.
            if (v == null || v is string || v is Type) return true;
            if (v is Object o) { if (map.TryGetValue(o, out object m)) copy = m; return true; }
            Type t = v.GetType();
            if (t.IsValueType) return true;
            if (map.TryGetValue(v, out copy)) return true;
            if (v is Delegate || v is YieldInstruction || t.Name.Contains('<')) return false;
            if (v is Array a)
            {
                // Multidimensional arrays get a shallow copy here, whereas Unity does not
                // serialize them, so its clone keeps its own value.
                if (a.Rank != 1) { copy = a.Clone(); return true; }
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) if (TryCopy(a.GetValue(i), map, out object e)) na.SetValue(e, i);
                copy = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                map[v] = list;
                foreach (object item in (IList)v) list.Add(TryCopy(item, map, out object e) ? e : null);
                copy = list;
                return true;
            }
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            object plain = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            // A plain object reached twice maps to one copy here, so sharing survives, unlike
            // Unity's default serialization, which copies such objects inline and splits shared
            // references.
            map[v] = plain;
            CopyFields(v, plain, map);
            copy = plain;
            return true;
        }
    }
}
