// Stand-in for the Unity player itself (Unity is not here): the host side used by the start and the
// tests (frames, input, scenes, prefabs, reset), and the player loop that sends the messages by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public static string DataPath = Path.Combine(Path.GetTempPath(), "GameData");
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static Action<string> Output = Console.WriteLine;

        /// <summary>
        /// Time runs exactly 1/60 s per frame here, whatever targetFrameRate says, unlike Unity,
        /// where it follows the real length of each frame.
        /// </summary>
        internal const float Dt = 1f / 60f;
        internal static double Now => Time.frameCount / 60.0;
        // Timers set from the host (between frames) count from the last frame, so that RunSeconds(t)
        // after Invoke(m, t) or Destroy(o, t) sees them happen.
        internal static double Base => inFrame ? Now : Now - Dt;
        internal static int NextFrame => inFrame ? Time.frameCount + 1 : Time.frameCount;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loading;
        internal static int assetDepth;

        sealed class Timer { public MonoBehaviour owner; public string name; public double due; public int minFrame; public bool dead; }
        static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly List<GameObject> loaded = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Action> frameHooks = new List<Action>(), resetHooks = new List<Action>();
        static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
        static string pendingScene;
        static bool inFrame, hostCall, busyLoading;

        // ---- host side ----

        public static void Log(string line) => Output?.Invoke(line);

        public static void Reset(string dataPath)
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            foreach (Coroutine c in coroutines) c.done = true;
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
            loaded.Clear(); prefabs.Clear(); asyncOps.Clear();
            pendingScene = null;
            loading = inFrame = hostCall = busyLoading = false;
            assetDepth = 0;
            Time.frameCount = 0;
            Input.Clear();
            Application.systemLanguage = SystemLanguage.English;
            Application.targetFrameRate = -1;
            DataPath = dataPath;
            Directory.CreateDirectory(dataPath);
            Action[] hooks = resetHooks.ToArray();
            resetHooks.Clear();
            frameHooks.Clear();
            foreach (Action h in hooks) h();
            PlayerPrefs.Load();
        }

        public static void AddResetHook(Action a) { if (!resetHooks.Contains(a)) resetHooks.Add(a); }
        public static void AddFrameHook(Action hook) { if (!frameHooks.Contains(hook)) frameHooks.Add(hook); }
        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void RegisterPrefab(string resourcesPath, Func<GameObject> build)
        {
            prefabBuilders[resourcesPath] = build;
            prefabs.Remove(resourcesPath);
        }

        public static GameObject LoadPrefab(string resourcesPath)
        {
            if (prefabs.TryGetValue(resourcesPath, out GameObject p)) return p;
            if (!prefabBuilders.TryGetValue(resourcesPath, out Func<GameObject> build)) return null;
            assetDepth++;
            try { p = build(); }
            finally { assetDepth--; }
            return prefabs[resourcesPath] = p;
        }

        public static void PressKey(KeyCode key) => Input.pendingKeys.Add(key);
        public static void Tap(float x, float y) => Input.pendingTaps.Add(new Vector2(x, y));
        // A finger/mouse down at (x1, y1) that moves straight to (x2, y2) over the next 10 frames and lifts there.
        public static void Drag(float x1, float y1, float x2, float y2) => Input.QueueDrag(x1, y1, x2, y2);
        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }
        public static void RunSeconds(float seconds) => RunFrames((int)Math.Ceiling(seconds * 60 - 1e-3));

        public static bool Click(string nameOrPath)
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (g.name != nameOrPath)
                {
                    string path = PathOf(g.transform);
                    if (path != nameOrPath && !path.EndsWith("/" + nameOrPath)) continue;
                }
                Button b = g.GetComponent<Button>();
                if (b == null || !b.enabled || !b.interactable) continue;
                // The click goes straight to onClick, with no pointer position, raycast or
                // covering UI checked, unlike a Unity click, which passes through the EventSystem.
                AsHost(() => b.onClick.Invoke());
                return true;
            }
            return false;
        }

        public static void ApplicationPause(bool paused) => AsHost(() =>
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.awoken && mb.go.activeInHierarchy) Call(mb, "OnApplicationPause", paused, true);
        });

        public static void Quit()
        {
            AsHost(() =>
            {
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (!mb.destroyed && mb.awoken && mb.go.activeInHierarchy) Call(mb, "OnApplicationQuit");
            });
            PlayerPrefs.Save();
        }

        public static string PathOf(Transform t) => t.parent_ == null ? t.go.name : PathOf(t.parent_) + "/" + t.go.name;

        // Game code called from the host behaves as if inside a frame (a scene load waits for its end).
        static void AsHost(Action a)
        {
            bool was = hostCall;
            hostCall = true;
            try { a(); }
            finally { hostCall = was; }
        }

        // ---- the frame ----

        public static void Frame()
        {
            inFrame = true;
            try
            {
                Input.BeginFrame();
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (!mb.started && Live(mb)) { mb.started = true; Call(mb, "Start"); }
                // FixedUpdate and one physics step run exactly once per frame here, whatever
                // fixedDeltaTime is, unlike Unity, which runs as many fixed steps as elapsed time
                // needs, possibly none.
                Broadcast("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
                Broadcast("Update");
                foreach (Timer t in invokes.ToArray()) RunInvoke(t);
                foreach (Coroutine c in coroutines.ToArray())
                {
                    if (!c.done && (c.owner.destroyed || !c.owner.go.activeInHierarchy)) c.done = true;
                    else if (c.Ready) c.Step();
                }
                foreach (Action h in frameHooks.ToArray()) h();
                Broadcast("LateUpdate");
                // OnGUI gets one call per frame here, unlike Unity, which can call it several
                // times per frame for layout, repaint and input events.
                Broadcast("OnGUI");
                foreach (Coroutine c in coroutines.ToArray())
                    if (c.endOfFrame && !c.done) { c.endOfFrame = false; c.Step(); }
                RunDestroys();
                foreach (AsyncOperation op in asyncOps.ToArray())
                {
                    // An async load takes one frame to reach 0.9 here and loads during the next
                    // frame once activation is allowed; in Unity the progress follows the real
                    // loading work.
                    if (op.progress < 0.9f) op.progress = 0.9f;
                    else if (op.allowSceneActivation)
                    {
                        asyncOps.Remove(op);
                        Load(op.scene);
                        op.Complete();
                    }
                }
                if (pendingScene != null)
                {
                    string s = pendingScene;
                    pendingScene = null;
                    Load(s);
                }
            }
            finally
            {
                // Also after an exception (it propagates): the next frame starts clean.
                Input.EndFrame();
                Time.frameCount++;
                inFrame = false;
            }
            Compact();
        }

        static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.m_Enabled && mb.go.activeInHierarchy;

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && Live(mb)) Call(mb, message);
        }

        static void Compact()
        {
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(mb => mb.destroyed);
            coroutines.RemoveAll(c => c.done);
            invokes.RemoveAll(t => t.dead);
        }

        // ---- messages ----

        internal sealed class Msg { public MethodInfo method; public Type arg; }
        static readonly Dictionary<(Type, string), Msg[]> methodCache = new Dictionary<(Type, string), Msg[]>();

        // Methods of that name with at most one parameter, most derived class first (private ones too).
        internal static Msg[] Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out Msg[] found)) return found;
            var list = new List<Msg>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length <= 1) list.Add(new Msg { method = m, arg = ps.Length == 1 ? ps[0].ParameterType : null });
                }
            return methodCache[(type, name)] = list.ToArray();
        }

        // Calls the message on mb (with the argument when the method takes one); false if it has none.
        // A message that returns an IEnumerator (e.g. IEnumerator Start) runs as a coroutine.
        internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo pick = null, none = null;
            foreach (Msg m in Methods(mb.GetType(), name))
            {
                if (m.arg == null) none ??= m.method;
                else if (hasArg && pick == null && (arg == null ? !m.arg.IsValueType : m.arg.IsInstanceOfType(arg))) pick = m.method;
            }
            object[] args = null;
            if (pick != null) args = new[] { arg };
            else if ((pick = none) == null) return false;
            // An exception in a message escapes the whole frame here, unlike Unity, which logs it
            // and goes on with the other scripts.
            object result = pick.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
            if (result is IEnumerator e && !mb.destroyed) StartCoroutine(mb, e);
            return true;
        }

        // SendMessage with DontRequireReceiver: to the object's own behaviours only.
        internal static void SendMessage(GameObject g, string name, object arg)
        {
            if (g.destroyed || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, name, arg, true);
        }

        // ---- objects and their life ----

        internal static void Register(GameObject g)
        {
            if (assetDepth > 0) { g.isAsset = g.dormant = true; return; }
            objects.Add(g);
            if (loading) { g.dormant = true; loaded.Add(g); }
        }

        internal static Component AddComponent(GameObject g, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return SwapTransform(g, type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = g;
            g.components.Add(c);
            if (c is MonoBehaviour mb)
            {
                if (!g.isAsset) behaviours.Add(mb);
                if (!g.dormant && g.activeInHierarchy) Wake(mb);
            }
            return c;
        }

        // AddComponent<RectTransform>: the object's Transform is replaced, keeping its place and pose.
        static Component SwapTransform(GameObject g, Type type)
        {
            Transform old = g.transform;
            if (type.IsInstanceOfType(old)) return old;
            var t = (Transform)Activator.CreateInstance(type, true);
            t.go = g;
            t.m_LocalPosition = old.m_LocalPosition;
            t.m_LocalRotation = old.m_LocalRotation;
            t.m_LocalScale = old.m_LocalScale;
            t.parent_ = old.parent_;
            if (t.parent_ != null) t.parent_.children[t.parent_.children.IndexOf(old)] = t;
            t.children.AddRange(old.children);
            foreach (Transform c in t.children) c.parent_ = t;
            old.children.Clear();
            old.parent_ = null;
            old.destroyed = true;
            g.components[0] = t;
            return t;
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.go.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.m_Enabled && !mb.isOn && !mb.destroyed && mb.go.activeInHierarchy) { mb.isOn = true; Call(mb, "OnEnable"); }
        }

        // The object became active in the hierarchy: Awake/OnEnable down its active subtree.
        internal static void WakeTree(GameObject g)
        {
            if (g.destroyed || !g.m_Active) return;
            if (!g.dormant)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb) Wake(mb);
            foreach (Transform child in g.transform.children.ToArray()) WakeTree(child.go);
        }

        // The object became inactive: OnDisable down its subtree; its coroutines stop.
        internal static void SleepTree(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (mb.isOn) { mb.isOn = false; Call(mb, "OnDisable"); }
                    StopCoroutines(mb);
                }
            foreach (Transform child in g.transform.children.ToArray()) SleepTree(child.go);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.awoken || mb.destroyed) return;
            if (mb.m_Enabled && !mb.isOn && mb.go.activeInHierarchy) { mb.isOn = true; Call(mb, "OnEnable"); }
            else if (!mb.m_Enabled && mb.isOn) { mb.isOn = false; Call(mb, "OnDisable"); }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            GameObject g = obj as GameObject ?? (obj as Component)?.go;
            // Destroying an asset is ignored silently here, where Unity logs an error and refuses.
            if (g != null && g.isAsset) return;
            destroys.Add((obj, Base + t));
        }

        static void RunDestroys()
        {
            for (int i = 0; i < destroys.Count; i++)
            {
                if (Now < destroys[i].due - 1e-6) continue;
                Object o = destroys[i].obj;
                destroys.RemoveAt(i);
                DestroyNow(o);
                i = -1;
            }
        }

        internal static void DestroyNow(Object obj)
        {
            switch (obj)
            {
                case GameObject g: DestroyObject(g); break;
                // Destroying a Transform is ignored silently here, where Unity logs an error that
                // it is not permitted.
                case Transform: break;
                case Component c: DestroyComponent(c); break;
                default: obj.destroyed = true; break;
            }
        }

        static void DestroyObject(GameObject g)
        {
            if (g.destroyed || g.destroying || g.isAsset) return;
            var tree = new List<GameObject>();
            Gather(g, tree);
            foreach (GameObject x in tree) x.destroying = true;
            foreach (GameObject x in tree)
                foreach (Component c in x.components.ToArray())
                    if (c is MonoBehaviour mb && mb.isOn) { mb.isOn = false; Call(mb, "OnDisable"); }
            foreach (GameObject x in tree)
                foreach (Component c in x.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
            g.transform.parent_?.children.Remove(g.transform);
            g.transform.parent_ = null;
            foreach (GameObject x in tree)
            {
                x.destroyed = true;
                foreach (Component c in x.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) StopCoroutines(mb);
                }
            }
        }

        static void Gather(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform c in g.transform.children) Gather(c.go, into);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.isOn) { mb.isOn = false; Call(mb, "OnDisable"); }
                if (mb.awoken) Call(mb, "OnDestroy");
                StopCoroutines(mb);
            }
            c.go.components.Remove(c);
            c.destroyed = true;
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (!mb.go.activeInHierarchy)
            {
                Log("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb };
            c.stack.Push(routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines) if (c.owner == (object)mb) c.done = true;
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float time) =>
            invokes.Add(new Timer { owner = mb, name = name, due = Base + time, minFrame = NextFrame });

        static void RunInvoke(Timer t)
        {
            if (t.dead) return;
            if (t.owner.destroyed) { t.dead = true; return; }
            if (Time.frameCount < t.minFrame || Now < t.due - 1e-6) return;
            t.dead = true;
            if (!Call(t.owner, t.name))
                Log("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.name + " couldn't be called.");
        }

        // ---- scenes ----

        internal static void RequestLoad(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered (Engine.RegisterScene).");
            if (inFrame || hostCall || busyLoading) pendingScene = name;
            else { Load(name); Compact(); }
        }

        internal static AsyncOperation RequestLoadAsync(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered (Engine.RegisterScene).");
            var op = new AsyncOperation { scene = name };
            asyncOps.Add(op);
            return op;
        }

        // Destroys everything not kept by DontDestroyOnLoad, builds the scene dormant, then wakes its
        // objects in creation order.
        static void Load(string name)
        {
            busyLoading = true;
            try
            {
                foreach (GameObject g in objects.ToArray())
                    if (!g.destroyed && g.transform.parent_ == null && !g.dontDestroy) DestroyObject(g);
                loading = true;
                loaded.Clear();
                try { scenes[name](); }
                finally { loading = false; }
                GameObject[] list = loaded.ToArray();
                loaded.Clear();
                foreach (GameObject g in list) g.dormant = false;
                foreach (GameObject g in list)
                    if (!g.destroyed && g.activeInHierarchy)
                        foreach (Component c in g.components.ToArray())
                            if (c is MonoBehaviour mb) Wake(mb);
            }
            finally { busyLoading = false; }
        }
    }
}
