// Stand-in for UnityEngine.Input, KeyCode, Touch and TouchPhase (Unity is not here): the host queues
// key presses, taps and drags (Engine.PressKey/Tap/Drag). A key press or a tap is this frame's input
// for exactly one frame (a key is down and held that frame; a tap is a touch that Began and mouse
// button 0 down and up there). A drag takes 12 frames: touch Began and mouse button 0 down at its start,
// 10 frames Moved along the line to its end (button held), then Ended and released there.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
        internal static readonly List<Vector2> pendingTaps = new List<Vector2>();
        static readonly Queue<Touch> dragFrames = new Queue<Touch>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static Touch[] current = Array.Empty<Touch>();
        static bool mouseDown, mouseHeld;
        internal static bool mouseUp; // mouse button 0 released this frame (a tap's release is in its press frame)

        public static Vector3 mousePosition { get; private set; }
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool anyKey => keys.Count > 0 || mouseDown || mouseHeld;
        public static int touchCount => current.Length;
        public static Touch[] touches => (Touch[])current.Clone();

        internal static void QueueDrag(float x1, float y1, float x2, float y2)
        {
            dragFrames.Enqueue(new Touch { position = new Vector2(x1, y1), phase = TouchPhase.Began });
            for (int i = 1; i <= 10; i++)
                dragFrames.Enqueue(new Touch { position = new Vector2(x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10), phase = TouchPhase.Moved });
            dragFrames.Enqueue(new Touch { position = new Vector2(x2, y2), phase = TouchPhase.Ended });
        }

        internal static void BeginFrame()
        {
            keys.Clear();
            keys.UnionWith(pendingKeys);
            pendingKeys.Clear();
            var list = new List<Touch>();
            foreach (Vector2 p in pendingTaps) list.Add(new Touch { position = p, phase = TouchPhase.Began });
            mouseDown = mouseUp = pendingTaps.Count > 0;
            if (mouseDown) mousePosition = pendingTaps[^1];
            pendingTaps.Clear();
            if (dragFrames.Count > 0)
            {
                Touch t = dragFrames.Dequeue();
                list.Add(t);
                mousePosition = t.position;
                mouseDown |= t.phase == TouchPhase.Began;
                mouseHeld = t.phase != TouchPhase.Ended;
                mouseUp |= !mouseHeld;
            }
            current = list.ToArray();
        }

        internal static void EndFrame()
        {
            keys.Clear();
            current = Array.Empty<Touch>();
            mouseDown = mouseUp = false;
        }

        internal static void Clear()
        {
            EndFrame();
            pendingKeys.Clear();
            pendingTaps.Clear();
            dragFrames.Clear();
            mouseHeld = false;
            mousePosition = Vector3.zero;
        }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase { Began, Moved, Ended }

    public enum KeyCode
    {
        A = 97, D = 100, RightArrow = 275, LeftArrow = 276
    }
}
