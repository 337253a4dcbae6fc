// Stand-in for UnityEngine.ParticleSystem (Unity is not here): play state over game time, no particles.
// A non-looping system plays for duration + startLifetime.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool loop = true;
        public bool playOnAwake = true;
        public float duration = 5;
        public float startLifetime = 5;
        [NonSerialized] bool playing, paused;
        [NonSerialized] float startTime, pausedAt;

        float Elapsed => paused ? pausedAt : Time.time - startTime;
        bool Running => playing && (loop || Elapsed < duration + startLifetime);

        public bool isPlaying => Running && !paused;
        public bool isPaused => Running && paused;
        public bool isStopped => !Running;
        public float time => Running ? (loop ? Elapsed % duration : Math.Min(Elapsed, duration)) : 0;

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                if (p.isPaused) p.startTime = Time.time - p.pausedAt;
                else if (!p.isPlaying) p.startTime = Time.time;
                p.playing = true;
                p.paused = false;
            }
        }

        public void Pause(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                if (!p.isPlaying) continue;
                p.pausedAt = p.Elapsed;
                p.paused = true;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren)) p.playing = p.paused = false;
        }

        // There are no particles to remove.
        public void Clear(bool withChildren = true) { }

        ParticleSystem[] Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
    }
}
