// Stand-in for UnityEngine.AudioSource (Unity is not here): play state over game time, no sound;
// a clip stops playing once its length of game time has passed.
using System;

namespace UnityEngine
{
    public enum FFTWindow { BlackmanHarris = 5 }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        [NonSerialized] bool playing;
        [NonSerialized] float startTime, oneShotEnd;

        public bool isPlaying => (playing && clip != null && Time.time - startTime < clip.length) || Time.time < oneShotEnd;

        public float time => !playing || clip == null || clip.length <= 0 ? 0 : Math.Min(Time.time - startTime, clip.length);

        public void Play()
        {
            playing = true;
            startTime = Time.time;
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
                if (s >= 0 && s < clip.samples) x[i] = clip.data[s * ch + c] * Window(i, n);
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

        // The Blackman-Harris window (the only FFTWindow here).
        static float Window(int i, int n)
        {
            double a = 2 * Math.PI * i / (n - 1);
            return (float)(0.35875 - 0.48829 * Math.Cos(a) + 0.14128 * Math.Cos(2 * a) - 0.01168 * Math.Cos(3 * a));
        }
    }
}
