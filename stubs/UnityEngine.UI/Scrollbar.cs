// Stand-in for UnityEngine.UI.Scrollbar (Unity is not here): value 0..1; a change invokes onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        float m_Value;
        float m_Size = 0.2f;
        public ScrollEvent onValueChanged = new ScrollEvent();

        public float value { get => m_Value; set => Set(value, true); }
        public float size { get => m_Size; set => m_Size = Mathf.Clamp01(value); }

        public void SetValueWithoutNotify(float input) => Set(input, false);

        void Set(float input, bool sendCallback)
        {
            input = Mathf.Clamp01(input);
            if (m_Value == input) return;
            m_Value = input;
            if (sendCallback) onValueChanged.Invoke(input);
        }
    }
}
