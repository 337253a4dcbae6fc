// Stand-in for UnityEngine.RectTransform (Unity is not here): a Transform with a size and a pivot.
// UI positions are screen pixels: position is the screen point of the pivot; anchors are kept as
// data only (anchoredPosition is the local position's x and y).
using System;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        Vector2 m_SizeDelta = new Vector2(100, 100);
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }
        public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
        public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        // In local space, relative to the pivot.
        public Rect rect => new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y);

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) m_SizeDelta.x = size; else m_SizeDelta.y = size;
        }

        // Bottom-left, top-left, top-right, bottom-right, in screen pixels (rotation ignored).
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = screenRect;
            float z = position.z;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, z);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, z);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, z);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, z);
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
