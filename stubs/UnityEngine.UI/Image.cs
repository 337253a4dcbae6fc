// Stand-in for UnityEngine.UI.Image (Unity is not here): sprite and fill data.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Filled }
        public enum FillMethod { Horizontal, Radial360 }

        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public Type type = Type.Simple;
        public FillMethod fillMethod = FillMethod.Radial360;
    }
}
