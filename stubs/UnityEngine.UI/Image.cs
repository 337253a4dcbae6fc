// Stand-in for UnityEngine.UI.Image (Unity is not here): sprite and fill data.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }
}
