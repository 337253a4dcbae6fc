// Stand-in for UnityEngine.UI.ScrollRect (Unity is not here): the normalized positions move the
// content inside the viewport (0: content's left/bottom end at the viewport's left/bottom edge,
// 1: its right/top end at the right/top edge) and keep the scrollbars in step, and a scrollbar's
// value moves the content. No dragging or inertia; velocity is what was set.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        RectTransform m_Content;
        RectTransform m_Viewport;
        Scrollbar m_HorizontalScrollbar;
        Scrollbar m_VerticalScrollbar;
        ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        public bool horizontal = true;
        public bool vertical = true;
        public MovementType movementType = MovementType.Elastic;
        public bool inertia = true;
        public float decelerationRate = 0.135f;
        public Vector2 velocity;

        public RectTransform content { get => m_Content; set => m_Content = value; }
        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        public ScrollRectEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        public Scrollbar horizontalScrollbar
        {
            get => m_HorizontalScrollbar;
            set { Hook(false); m_HorizontalScrollbar = value; Hook(isActiveAndEnabled); }
        }

        public Scrollbar verticalScrollbar
        {
            get => m_VerticalScrollbar;
            set { Hook(false); m_VerticalScrollbar = value; Hook(isActiveAndEnabled); }
        }

        void OnEnable() => Hook(true);
        void OnDisable() => Hook(false);

        void Hook(bool on)
        {
            if (m_HorizontalScrollbar != null)
            {
                m_HorizontalScrollbar.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition);
                if (on) m_HorizontalScrollbar.onValueChanged.AddListener(SetHorizontalNormalizedPosition);
            }
            if (m_VerticalScrollbar != null)
            {
                m_VerticalScrollbar.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
                if (on) m_VerticalScrollbar.onValueChanged.AddListener(SetVerticalNormalizedPosition);
            }
        }

        public float horizontalNormalizedPosition { get => GetNormalizedPosition(0); set => SetNormalizedPosition(value, 0); }
        public float verticalNormalizedPosition { get => GetNormalizedPosition(1); set => SetNormalizedPosition(value, 1); }

        public Vector2 normalizedPosition
        {
            get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }

        void SetHorizontalNormalizedPosition(float value) => SetNormalizedPosition(value, 0);
        void SetVerticalNormalizedPosition(float value) => SetNormalizedPosition(value, 1);

        public void StopMovement() => velocity = Vector2.zero;

        RectTransform View => m_Viewport != null ? m_Viewport : (RectTransform)transform;

        // The content's screen extent on an axis: its rect, or when its size there is 0, the
        // extent of its children (their positions and sizes).
        void ContentExtent(int axis, out float min, out float size)
        {
            Vector3 p = m_Content.position, s = m_Content.lossyScale;
            Rect r = m_Content.rect;
            float lo = axis == 0 ? r.xMin : r.yMin, hi = axis == 0 ? r.xMax : r.yMax;
            if (hi - lo <= 0 && m_Content.childCount > 0)
            {
                lo = float.MaxValue; hi = float.MinValue;
                for (int i = 0; i < m_Content.childCount; i++)
                {
                    Transform c = m_Content.GetChild(i);
                    Rect cr = c is RectTransform crt ? crt.rect : new Rect(0, 0, 0, 0);
                    float at = axis == 0 ? c.localPosition.x : c.localPosition.y;
                    lo = Math.Min(lo, at + (axis == 0 ? cr.xMin : cr.yMin));
                    hi = Math.Max(hi, at + (axis == 0 ? cr.xMax : cr.yMax));
                }
            }
            float scale = axis == 0 ? s.x : s.y;
            min = (axis == 0 ? p.x : p.y) + lo * scale;
            size = (hi - lo) * scale;
        }

        void ViewExtent(int axis, out float min, out float size)
        {
            Rect r = View.screenRect;
            min = axis == 0 ? r.xMin : r.yMin;
            size = axis == 0 ? r.width : r.height;
        }

        float GetNormalizedPosition(int axis)
        {
            if (m_Content == null) return 0;
            ContentExtent(axis, out float cMin, out float cSize);
            ViewExtent(axis, out float vMin, out float vSize);
            float hidden = cSize - vSize;
            if (hidden <= 0.0001f) return vMin > cMin + 0.001f ? 1 : 0;
            return (vMin - cMin) / hidden;
        }

        void SetNormalizedPosition(float value, int axis)
        {
            if (m_Content == null) return;
            ContentExtent(axis, out float cMin, out float cSize);
            ViewExtent(axis, out float vMin, out float vSize);
            float delta = (vMin - value * (cSize - vSize)) - cMin;
            if (Math.Abs(delta) < 0.001f) return;
            Vector3 p = m_Content.position;
            if (axis == 0) p.x += delta; else p.y += delta;
            m_Content.position = p;
            Scrollbar bar = axis == 0 ? m_HorizontalScrollbar : m_VerticalScrollbar;
            if (bar != null) bar.value = value;
            m_OnValueChanged.Invoke(normalizedPosition);
        }
    }
}
