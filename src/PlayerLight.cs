/*
 * Eases the ship's light cone angle toward lightAngle, by lightChangeSpeed degrees per second.
 * Awake starts the target at the light's current angle, so nothing moves until ChangeLightAngle is
 * called.
 */
using DynamicLight2D;
using UnityEngine;

public class PlayerLight : MonoBehaviour
{
    [HideInInspector] public DynamicLight dynamicLight;
    [Tooltip("灯光角大小"), Range(0, 180)] public float lightAngle;
    [Tooltip("灯光角速度")] public float lightChangeSpeed = 30;

    void Awake()
    {
        dynamicLight = transform.Find("2DLight").GetComponent<DynamicLight>();
        lightAngle = dynamicLight.RangeAngle;
    }

    void Start()
    {
    }

    void Update()
    {
        // At 30 degrees per second, going from 90 to 60 takes about one second.
        dynamicLight.RangeAngle -= dynamicLight.RangeAngle > lightAngle ? lightChangeSpeed * Time.deltaTime : 0;
        dynamicLight.RangeAngle += dynamicLight.RangeAngle < lightAngle ? lightChangeSpeed * Time.deltaTime : 0;
    }

    public void ChangeLightAngle(float _angle = 60)
    {
        lightAngle = _angle;
    }
}
