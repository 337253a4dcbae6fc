// Stand-in for UnityEngine.Input, KeyCode, Touch and TouchPhase (Unity is not here): the host queues
// key presses and taps (Engine.PressKey/Tap); each becomes this frame's input for exactly one frame
// (a key is down and held that frame; a tap is a touch that Began and mouse button 0 down there).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
        internal static readonly List<Vector2> pendingTaps = new List<Vector2>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static Touch[] current = Array.Empty<Touch>();
        static bool mouseDown;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool anyKey => keys.Count > 0 || mouseDown;
        public static int touchCount => current.Length;
        public static Touch[] touches => (Touch[])current.Clone();

        internal static void BeginFrame()
        {
            keys.Clear();
            keys.UnionWith(pendingKeys);
            pendingKeys.Clear();
            current = new Touch[pendingTaps.Count];
            for (int i = 0; i < current.Length; i++)
                current[i] = new Touch { position = pendingTaps[i], phase = TouchPhase.Began };
            mouseDown = pendingTaps.Count > 0;
            if (mouseDown) mousePosition = new Vector3(pendingTaps[^1].x, pendingTaps[^1].y, 0);
            pendingTaps.Clear();
        }

        internal static void EndFrame()
        {
            keys.Clear();
            current = Array.Empty<Touch>();
            mouseDown = false;
        }

        internal static void Clear()
        {
            EndFrame();
            pendingKeys.Clear();
            pendingTaps.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase { Began }

    public enum KeyCode
    {
        A = 97, D = 100, RightArrow = 275, LeftArrow = 276
    }
}
