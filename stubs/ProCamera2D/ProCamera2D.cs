// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): the camera follows the weighted
// midpoint of its targets in LateUpdate on the followed axes, with the set smoothness; shakes are added on top.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    [Serializable]
    public class CameraTarget
    {
        public Transform TargetTransform;
        public float TargetInfluenceH = 1f;
        public float TargetInfluenceV = 1f;
    }

    public class ProCamera2D : MonoBehaviour
    {
        static ProCamera2D instance;

        public static ProCamera2D Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<ProCamera2D>();
                return instance;
            }
        }

        public List<CameraTarget> CameraTargets = new List<CameraTarget>();
        public bool FollowHorizontal = true;
        public float HorizontalFollowSmoothness = 0.15f;
        public float VerticalFollowSmoothness = 0.15f;

        // The shake offset put on the camera last frame, taken off again before following.
        Vector3 appliedShake;

        void Awake()
        {
            instance = this;
        }

        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f)
        {
            CameraTarget target = new CameraTarget { TargetTransform = targetTransform, TargetInfluenceH = targetInfluenceH, TargetInfluenceV = targetInfluenceV };
            CameraTargets.Add(target);
            return target;
        }

        void LateUpdate()
        {
            Vector3 pos = transform.position - appliedShake;
            float x = 0, y = 0, sumH = 0, sumV = 0;
            foreach (CameraTarget t in CameraTargets)
            {
                if (t.TargetTransform == null) continue;
                Vector3 p = t.TargetTransform.position;
                x += p.x * t.TargetInfluenceH;
                y += p.y * t.TargetInfluenceV;
                sumH += t.TargetInfluenceH;
                sumV += t.TargetInfluenceV;
            }
            if (FollowHorizontal && sumH > 0) pos.x = Approach(pos.x, x / sumH, HorizontalFollowSmoothness);
            if (sumV > 0) pos.y = Approach(pos.y, y / sumV, VerticalFollowSmoothness);
            ProCamera2DShake shake = GetComponent<ProCamera2DShake>();
            appliedShake = shake != null ? shake.offset : new Vector3(0, 0, 0);
            transform.position = pos + appliedShake;
        }

        // Smoothness 0 snaps; otherwise an exponential approach with that time constant in seconds.
        static float Approach(float from, float to, float smoothness)
            => smoothness <= 0 ? to : to + (from - to) * MathF.Exp(-Time.deltaTime / smoothness);
    }
}
