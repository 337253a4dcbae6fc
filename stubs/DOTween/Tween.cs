// Stand-in for the DOTween plugin (DG.Tweening): Tween/Tweener, their settings (SetEase, SetDelay,
// SetLoops, SetAutoKill), Kill and the onComplete/onKill callbacks.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Step waits out the delay, gets the setter from startup once, then eases elapsed/duration
    /// into it while counting loops; at the end Complete sets the end value, fires onComplete and,
    /// with autoKill, calls Kill.
    /// </summary>
    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onKill;

        internal UnityEngine.Object target;
        internal float duration;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal bool autoKill = true;
        internal bool started, killed;
        internal float delayElapsed, elapsed;
        internal int completedLoops;

        // Reads the start values (when the tween starts, after its delay) and returns the setter
        // that puts the value for an eased position (0 = start, 1 = end).
        internal Func<Action<float>> startup;
        internal Action<float> apply;

        const float Epsilon = 1e-4f;

        internal void Step(float dt)
        {
            if (!started)
            {
                delayElapsed += dt;
                if (delayElapsed < delay - Epsilon) return;
                dt = Math.Max(delayElapsed - delay, 0);
                started = true;
                apply = startup();
            }
            elapsed += dt;
            // A small tolerance, so that a 1 s tween ends on the 60th frame despite float sums.
            while (duration > 0 && elapsed >= duration - Epsilon && (loops < 0 || completedLoops + 1 < loops))
            {
                elapsed = Math.Max(elapsed - duration, 0);
                completedLoops++;
            }
            if (duration <= 0 || elapsed >= duration - Epsilon)
            {
                Complete();
                return;
            }
            apply(DOTween.Evaluate(ease, elapsed / duration));
        }

        void Complete()
        {
            if (!started)
            {
                started = true;
                apply = startup();
            }
            apply(1f);
            DOTween.Remove(this);
            onComplete?.Invoke();
            if (autoKill) Kill();
        }

        internal void Kill()
        {
            if (killed) return;
            killed = true;
            DOTween.Remove(this);
            onKill?.Invoke();
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t) => t.Kill();
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>
        /// loopType is ignored, so each loop restarts from the start, unlike DOTween, where Yoyo
        /// plays back and Incremental adds on.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }
    }
}
