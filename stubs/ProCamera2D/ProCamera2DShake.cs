// Stand-in for ProCamera2D's shake extension (Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake):
// each shake offsets the camera by a random, decaying offset for its duration; a constant shake
// jitters it until stopped, at once (ProCamera2D puts the offset on the camera).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ShakePreset : ScriptableObject
    {
        public Vector2 Strength = new Vector2(1, 1);
        public float Duration = 0.5f;
        public int Vibrato = 10;
    }

    public class ConstantShakePreset : ScriptableObject
    {
        public float Intensity = 0.3f;
    }

    public class ProCamera2DShake : MonoBehaviour
    {
        static ProCamera2DShake instance;

        public static ProCamera2DShake Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<ProCamera2DShake>();
                return instance;
            }
        }

        public List<ShakePreset> ShakePresets = new List<ShakePreset>();
        public List<ConstantShakePreset> ConstantShakePresets = new List<ConstantShakePreset>();

        class ActiveShake
        {
            public float duration, elapsed, interval, nextTurn, angle, randomness;
            public Vector2 strength;
        }

        List<ActiveShake> shakes = new List<ActiveShake>();
        ConstantShakePreset constant;
        internal Vector3 offset;
        [NonSerialized] System.Random random;

        void Awake()
        {
            instance = this;
        }

        public void Shake(ShakePreset preset)
        {
            random ??= new System.Random(7);
            shakes.Add(new ActiveShake
            {
                duration = preset.Duration,
                strength = preset.Strength,
                interval = preset.Duration / Math.Max(preset.Vibrato, 1),
                randomness = 0.1f,
                angle = (float)(random.NextDouble() * 360),
            });
        }

        public void StopShaking()
        {
            shakes.Clear();
            offset = new Vector3(0, 0, 0);
        }

        public void ConstantShake(ConstantShakePreset preset)
        {
            constant = preset;
        }

        public void StopConstantShaking(float duration = 0.3f)
        {
            constant = null;
        }

        // Each shake turns its direction about half a turn (give or take its randomness) vibrato
        // times over its duration; its size falls linearly to zero.
        void Update()
        {
            float x = 0, y = 0;
            random ??= new System.Random(7);
            foreach (ActiveShake s in shakes.ToArray())
            {
                s.elapsed += Time.deltaTime;
                if (s.elapsed >= s.duration)
                {
                    shakes.Remove(s);
                    continue;
                }
                while (s.elapsed >= s.nextTurn)
                {
                    s.nextTurn += Math.Max(s.interval, 1e-4f);
                    s.angle += 180f + (float)(random.NextDouble() * 2 - 1) * s.randomness * 180f;
                }
                float decay = 1 - s.elapsed / s.duration;
                float rad = s.angle * MathF.PI / 180f;
                x += MathF.Cos(rad) * s.strength.x * decay;
                y += MathF.Sin(rad) * s.strength.y * decay;
            }
            if (constant != null)
            {
                // A new random point within the intensity each frame.
                x += (float)(random.NextDouble() * 2 - 1) * constant.Intensity;
                y += (float)(random.NextDouble() * 2 - 1) * constant.Intensity;
            }
            offset = new Vector3(x, y, 0);
        }
    }
}
