// Stand-in for UnityEngine.UI.Scrollbar (Unity is not here): value 0..1; a change invokes onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Clamps value to 0..1; unlike Unity's Scrollbar, never snaps to numberOfSteps.
    /// </summary>
    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        float m_Value;
        public ScrollEvent onValueChanged = new ScrollEvent();

        public float value { get => m_Value; set => Set(value); }

        void Set(float input)
        {
            input = Mathf.Clamp01(input);
            if (m_Value == input) return;
            m_Value = input;
            onValueChanged.Invoke(input);
        }
    }
}
