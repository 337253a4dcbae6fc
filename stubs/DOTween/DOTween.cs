// Stand-in for the DOTween plugin (DG.Tweening): real tweens over the stand-in engine's game time.
// DOTween keeps the live tweens and advances them once a frame in an engine frame hook.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuad, OutQuad, OutCirc }

    public enum LoopType { Restart }

    public enum RotateMode { Fast, FastBeyond360 }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Full3D, Sidescroller2D }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!hooked)
            {
                hooked = true;
                Engine.AddFrameHook(Update);
                Engine.AddResetHook(Reset);
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween) => tweens.Remove(tween);

        static void Reset()
        {
            tweens.Clear();
            hooked = false;
        }

        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed) continue;
                // A tween whose target was destroyed is killed silently (DOTween's safe mode).
                if (!ReferenceEquals(t.target, null) && t.target == null)
                {
                    t.killed = true;
                    tweens.Remove(t);
                    continue;
                }
                t.Step(dt);
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutCirc: return MathF.Sqrt(1 - (t - 1) * (t - 1));
                default: return -t * (t - 2); // OutQuad, DOTween's default ease
            }
        }
    }
}
