// Stand-in for the 2DDL light (DynamicLight2D.DynamicLight): data only, nothing is drawn.
using UnityEngine;

namespace DynamicLight2D
{
    public class DynamicLight : MonoBehaviour
    {
        public Color LightColor = new Color(1, 1, 1, 1);
        public float RangeAngle = 360f;
    }
}
