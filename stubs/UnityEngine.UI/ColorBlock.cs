// Stand-in for UnityEngine.UI.ColorBlock (Unity is not here): a Selectable's tint colours, data only.
using System;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color disabledColor;
        public float colorMultiplier;
    }
}
