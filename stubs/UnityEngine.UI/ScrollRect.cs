// Stand-in for UnityEngine.UI.ScrollRect (Unity is not here): the normalized positions move the
// content inside the view horizontally (0: content's left end at the view's left edge, 1: its right
// end at the right edge) and keep the scrollbar in step, and its value moves the content. Dragged,
// the content follows the pointer in x (velocity: the move per second); after release, inertia moves
// it on in LateUpdate, slowing by decelerationRate per second; it stops at either end (clamped) and
// when a normalized position is set.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        const float decelerationRate = 0.135f;
        bool dragging;

        RectTransform m_Content;
        Scrollbar m_HorizontalScrollbar;

        public Vector2 velocity;

        public RectTransform content { get => m_Content; set => m_Content = value; }

        public Scrollbar horizontalScrollbar
        {
            get => m_HorizontalScrollbar;
            set { Hook(false); m_HorizontalScrollbar = value; Hook(isActiveAndEnabled); }
        }

        void OnEnable() => Hook(true);
        void OnDisable()
        {
            Hook(false);
            dragging = false;
            velocity = Vector2.zero;
        }

        public void OnBeginDrag(PointerEventData eventData) => dragging = true;

        public void OnDrag(PointerEventData eventData)
        {
            if (!dragging) return;
            velocity.x = eventData.delta.x / Time.deltaTime;
            MoveBy(eventData.delta.x);
        }

        public void OnEndDrag(PointerEventData eventData) => dragging = false;

        void LateUpdate()
        {
            if (dragging || velocity.x == 0) return;
            velocity.x *= (float)Math.Pow(decelerationRate, Time.deltaTime);
            if (Math.Abs(velocity.x) < 1) velocity.x = 0;
            MoveBy(velocity.x * Time.deltaTime);
        }

        // Moves the content by dx, clamped to its ends (where inertia stops), and the scrollbar with it.
        void MoveBy(float dx)
        {
            if (m_Content == null) return;
            ContentExtent(out float cMin, out float cSize);
            ViewExtent(out float vMin, out float vSize);
            float lo = vMin + vSize - cSize - cMin, hi = vMin - cMin; // the moves that reach the ends
            if (dx <= lo || dx >= hi) velocity.x = 0;
            dx = Math.Max(Math.Min(dx, hi), lo);
            if (dx == 0) return;
            Vector3 p = m_Content.position;
            p.x += dx;
            m_Content.position = p;
            if (m_HorizontalScrollbar != null) m_HorizontalScrollbar.value = GetNormalizedPosition();
        }

        void Hook(bool on)
        {
            if (m_HorizontalScrollbar != null)
            {
                m_HorizontalScrollbar.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition);
                if (on) m_HorizontalScrollbar.onValueChanged.AddListener(SetHorizontalNormalizedPosition);
            }
        }

        public float horizontalNormalizedPosition { get => GetNormalizedPosition(); set => SetNormalizedPosition(value); }

        void SetHorizontalNormalizedPosition(float value) => SetNormalizedPosition(value);

        // The content's screen extent in x: its rect.
        void ContentExtent(out float min, out float size)
        {
            Vector3 p = m_Content.position, s = m_Content.lossyScale;
            Rect r = m_Content.rect;
            min = p.x + r.xMin * s.x;
            size = r.width * s.x;
        }

        void ViewExtent(out float min, out float size)
        {
            Rect r = ((RectTransform)transform).screenRect;
            min = r.xMin;
            size = r.width;
        }

        float GetNormalizedPosition()
        {
            if (m_Content == null) return 0;
            ContentExtent(out float cMin, out float cSize);
            ViewExtent(out float vMin, out float vSize);
            return (vMin - cMin) / (cSize - vSize);
        }

        void SetNormalizedPosition(float value)
        {
            if (m_Content == null) return;
            ContentExtent(out float cMin, out float cSize);
            ViewExtent(out float vMin, out float vSize);
            float delta = (vMin - value * (cSize - vSize)) - cMin;
            if (Math.Abs(delta) <= 0.01f) return;
            Vector3 p = m_Content.position;
            p.x += delta;
            m_Content.position = p;
            velocity.x = 0;
            if (m_HorizontalScrollbar != null) m_HorizontalScrollbar.value = value;
        }
    }
}
