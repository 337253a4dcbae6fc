// Stand-in for UnityEngine.AudioSource (Unity is not here): play state over game time, no sound;
// a clip stops playing once its length of game time has passed (unless loop).
using System;

namespace UnityEngine
{
    public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public bool playOnAwake = true;
        [NonSerialized] bool playing, paused;
        [NonSerialized] float startTime, pausedAt, oneShotEnd;

        float Elapsed => paused ? pausedAt : Time.time - startTime;

        public bool isPlaying =>
            (playing && !paused && clip != null && (loop || Elapsed < clip.length)) || Time.time < oneShotEnd;

        public float time
        {
            get
            {
                if (!playing || clip == null || clip.length <= 0) return 0;
                float t = Elapsed;
                return loop ? t % clip.length : Math.Min(t, clip.length);
            }
            set
            {
                if (paused) pausedAt = value;
                else startTime = Time.time - value;
            }
        }

        public void Play()
        {
            playing = true;
            paused = false;
            startTime = Time.time;
        }

        public void Stop()
        {
            playing = paused = false;
            oneShotEnd = 0;
        }

        public void Pause()
        {
            if (!playing || paused) return;
            pausedAt = Elapsed;
            paused = true;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            startTime = Time.time - pausedAt;
        }

        public void PlayOneShot(AudioClip shot, float volumeScale = 1)
        {
            if (shot != null) oneShotEnd = Math.Max(oneShotEnd, Time.time + shot.length);
        }

        // Magnitudes of a DFT of the 2 * samples.Length clip samples that were just played (silence: zeros).
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            Array.Clear(samples);
            if (!isPlaying || mute || clip == null || clip.data == null || clip.channels == 0) return;
            int n = samples.Length * 2, ch = clip.channels, c = Math.Min(channel, ch - 1);
            int end = (int)(time * clip.frequency);
            var x = new float[n];
            bool sound = false;
            for (int i = 0; i < n; i++)
            {
                int s = end - n + i;
                if (s >= 0 && s < clip.samples) x[i] = clip.data[s * ch + c] * volume * Window(window, i, n);
                sound |= x[i] != 0;
            }
            if (!sound) return;
            var cos = new double[n];
            for (int i = 0; i < n; i++) cos[i] = Math.Cos(2 * Math.PI * i / n);
            for (int k = 0; k < samples.Length; k++)
            {
                double re = 0, im = 0;
                for (int i = 0; i < n; i++)
                {
                    int j = k * i % n;
                    re += x[i] * cos[j];
                    im -= x[i] * cos[(j + n - n / 4) % n]; // sin(a) = cos(a - pi/2)
                }
                samples[k] = (float)(Math.Sqrt(re * re + im * im) / n);
            }
        }

        static float Window(FFTWindow w, int i, int n)
        {
            double a = 2 * Math.PI * i / (n - 1);
            return (float)(w switch
            {
                FFTWindow.Triangle => 1 - Math.Abs(2.0 * i / (n - 1) - 1),
                FFTWindow.Hamming => 0.54 - 0.46 * Math.Cos(a),
                FFTWindow.Hanning => 0.5 - 0.5 * Math.Cos(a),
                FFTWindow.Blackman => 0.42 - 0.5 * Math.Cos(a) + 0.08 * Math.Cos(2 * a),
                FFTWindow.BlackmanHarris => 0.35875 - 0.48829 * Math.Cos(a) + 0.14128 * Math.Cos(2 * a) - 0.01168 * Math.Cos(3 * a),
                _ => 1
            });
        }
    }
}
