// Stand-in for UnityEngine.RectTransform (Unity is not here): a Transform with a size and a pivot.
// UI positions are screen pixels: position is the screen point of the pivot.

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal }

        Vector2 m_SizeDelta = new Vector2(100, 100);
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }

        // In local space, relative to the pivot.
        public Rect rect => new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y);

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            m_SizeDelta.x = size; // Axis has only Horizontal here
        }

        // The element's rect on the screen: position ± size * lossyScale around the pivot.
        internal Rect screenRect
        {
            get
            {
                Vector3 p = position, s = lossyScale;
                Rect r = rect;
                return new Rect(p.x + r.x * s.x, p.y + r.y * s.y, r.width * s.x, r.height * s.y);
            }
        }
    }
}
