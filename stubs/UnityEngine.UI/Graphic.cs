// Stand-in for UnityEngine.UI.Graphic / MaskableGraphic (Unity is not here): colour and raycast target
// of a UI element; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        protected Color m_Color = Color.white;
        bool m_RaycastTarget = true;
        protected Material m_Material;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        // Without one set, a Graphic gets a plain material of its own (Unity hands out its default UI material).
        public virtual Material material => m_Material ??= new Material();
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic { }
}
