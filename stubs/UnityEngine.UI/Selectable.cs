// Stand-in for UnityEngine.UI.Selectable (Unity is not here): interactable state of a control.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        bool m_Interactable = true;
        Graphic m_TargetGraphic;
        ColorBlock m_Colors;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public Graphic targetGraphic { get => m_TargetGraphic; set => m_TargetGraphic = value; }
        public Image image => m_TargetGraphic as Image;
        public ColorBlock colors { get => m_Colors; set => m_Colors = value; }

        /// <summary>
        /// Only the interactable flag is checked here, whereas Unity also requires every parent
        /// CanvasGroup to allow interaction.
        /// </summary>
        public virtual bool IsInteractable() => m_Interactable;
    }
}
