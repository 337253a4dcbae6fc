// Stand-in for the DOTween plugin (DG.Tweening): the DO… shortcut extensions that the game calls,
// each a real tween of its target's value over game time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Make(UnityEngine.Object target, float duration, Func<Action<float>> startup)
            => DOTween.Add(new Tweener(target, duration, startup));

        static float Lerp(float a, float b, float t) => a + (b - a) * t;

        static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));

        static Color Lerp(Color a, Color b, float t) => new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));

        /// <summary>
        /// snapping is ignored in this stub, here and in the other move and normalized-position
        /// shortcuts, unlike DOTween, which rounds the tweened values to whole numbers when it is
        /// true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Make(target, duration, () => { Vector3 s = target.position; return t => target.position = Lerp(s, endValue, t); });

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Make(target, duration, () => { Vector3 s = target.localPosition; return t => target.localPosition = Lerp(s, endValue, t); });

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Make(target, duration, () =>
            {
                float s = target.localPosition.y;
                return t => { Vector3 p = target.localPosition; p.y = Lerp(s, endValue, t); target.localPosition = p; };
            });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => Make(target, duration, () => { Vector3 s = target.localScale; return t => target.localScale = Lerp(s, endValue, t); });

        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
            => Make(target, duration, () =>
            {
                float s = target.localScale.x;
                return t => { Vector3 v = target.localScale; v.x = Lerp(s, endValue, t); target.localScale = v; };
            });

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
            => Make(target, duration, () =>
            {
                float s = target.localScale.y;
                return t => { Vector3 v = target.localScale; v.y = Lerp(s, endValue, t); target.localScale = v; };
            });

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Make(target, duration, () =>
            {
                Vector3 s = target.eulerAngles, e = RotationEnd(s, endValue, mode);
                return t => target.eulerAngles = Lerp(s, e, t);
            });

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Make(target, duration, () =>
            {
                Vector3 s = target.localEulerAngles, e = RotationEnd(s, endValue, mode);
                return t => target.localEulerAngles = Lerp(s, e, t);
            });

        // Fast takes the shortest way on each axis; FastBeyond360 turns the full given angles.
        static Vector3 RotationEnd(Vector3 s, Vector3 e, RotateMode mode)
            => mode == RotateMode.FastBeyond360 ? e : new Vector3(s.x + DeltaAngle(s.x, e.x), s.y + DeltaAngle(s.y, e.y), s.z + DeltaAngle(s.z, e.z));

        static float DeltaAngle(float current, float target)
        {
            float d = target - current;
            d -= MathF.Floor(d / 360f) * 360f;
            return d > 180f ? d - 360f : d;
        }

        // Moves along a Catmull-Rom curve through the current position and the path's points, at constant speed.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
            => Make(target, duration, () =>
            {
                // pathType and gizmoColor are ignored in this stub, so the path is always bent
                // into a Catmull-Rom curve, unlike DOTween, where PathType.Linear moves in
                // straight lines between the points.
                List<Vector3> pts = new List<Vector3> { target.position };
                pts.AddRange(path);
                List<Vector3> line = new List<Vector3> { pts[0] };
                int steps = Math.Max(resolution, 1);
                for (int i = 0; i + 1 < pts.Count; i++)
                {
                    Vector3 p0 = i > 0 ? pts[i - 1] : pts[0] + (pts[0] - pts[1]);
                    Vector3 p3 = i + 2 < pts.Count ? pts[i + 2] : pts[i + 1] + (pts[i + 1] - pts[i]);
                    for (int k = 1; k <= steps; k++) line.Add(CatmullRom(p0, pts[i], pts[i + 1], p3, (float)k / steps));
                }
                float[] dist = new float[line.Count];
                for (int i = 1; i < line.Count; i++) dist[i] = dist[i - 1] + (line[i] - line[i - 1]).magnitude;
                return t =>
                {
                    float d = Math.Clamp(t, 0f, 1f) * dist[dist.Length - 1];
                    int i = 1;
                    while (i < dist.Length - 1 && dist[i] < d) i++;
                    if (line.Count == 1) { target.position = line[0]; return; }
                    float seg = dist[i] - dist[i - 1];
                    target.position = Lerp(line[i - 1], line[i], seg > 0 ? (d - dist[i - 1]) / seg : 1f);
                };
            });

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t, t3 = t2 * t;
            return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f;
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
            => Make(target, duration, () => { Color s = target.color; return t => target.color = Lerp(s, endValue, t); });

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
            => Make(target, duration, () =>
            {
                float s = target.color.a;
                return t => { Color c = target.color; c.a = Lerp(s, endValue, t); target.color = c; };
            });

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
            => Make(target, duration, () =>
            {
                float s = target.color.a;
                return t => { Color c = target.color; c.a = Lerp(s, endValue, t); target.color = c; };
            });

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            endValue = Math.Clamp(endValue, 0f, 1f);
            return Make(target, duration, () => { float s = target.fillAmount; return t => target.fillAmount = Lerp(s, endValue, t); });
        }

        // Writes the new string over the old one from the left, a character share per time share.
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true)
            => Make(target, duration, () =>
            {
                // richTextEnabled is ignored in this stub, so tags are written out character by
                // character, unlike DOTween, which, when it is true, skips over rich-text tags so
                // they never show half-written.
                string s = target.text ?? "";
                string e = endValue ?? "";
                return t =>
                {
                    int n = Math.Clamp((int)Math.Round(e.Length * t), 0, e.Length);
                    target.text = n >= e.Length ? e : e.Substring(0, n) + (s.Length > n ? s.Substring(n) : "");
                };
            });

        public static Tweener DOHorizontalNormalizedPos(this ScrollRect target, float endValue, float duration, bool snapping = false)
            => Make(target, duration, () =>
            {
                float s = target.horizontalNormalizedPosition;
                return t => target.horizontalNormalizedPosition = Lerp(s, endValue, t);
            });
    }
}
