// Stand-in for UnityEngine.UI.Image (Unity is not here): sprite and fill data.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        Sprite m_Sprite;
        float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public Type type = Type.Simple;
        public FillMethod fillMethod = FillMethod.Radial360;
        public int fillOrigin;
        public bool fillClockwise = true;
        public bool preserveAspect;

        // Sizes the element to its sprite's pixel size.
        public void SetNativeSize()
        {
            if (m_Sprite != null)
                rectTransform.sizeDelta = new Vector2(m_Sprite.texture.width, m_Sprite.texture.height);
        }
    }
}
