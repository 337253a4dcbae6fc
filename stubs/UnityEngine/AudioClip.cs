// Stand-in for UnityEngine.AudioClip (Unity is not here): a WAV file's length and PCM samples.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public int frequency { get; private set; }
        public int channels { get; private set; }
        public int samples { get; private set; }
        internal float[] data; // interleaved, -1..1

        // Reads a RIFF/WAVE file: length = data bytes / byte rate; 8/16-bit PCM samples are kept.
        internal static AudioClip FromWav(string file)
        {
            byte[] b = File.ReadAllBytes(file);
            var clip = new AudioClip { name = Path.GetFileNameWithoutExtension(file) };
            int bits = 16, byteRate = 1, pos = 12;
            while (pos + 8 <= b.Length)
            {
                string id = Encoding.ASCII.GetString(b, pos, 4);
                int size = BitConverter.ToInt32(b, pos + 4), body = pos + 8;
                if (id == "fmt ")
                {
                    clip.channels = BitConverter.ToInt16(b, body + 2);
                    clip.frequency = BitConverter.ToInt32(b, body + 4);
                    byteRate = BitConverter.ToInt32(b, body + 8);
                    bits = BitConverter.ToInt16(b, body + 14);
                }
                else if (id == "data")
                {
                    size = Math.Min(size, b.Length - body);
                    clip.length = (float)size / byteRate;
                    int bytes = bits / 8, n = size / bytes;
                    clip.data = new float[n];
                    // Bit depths other than 8 and 16 give zero samples here, where Unity's
                    // importer decodes 24- and 32-bit WAV too.
                    for (int i = 0; i < n; i++)
                        clip.data[i] = bits == 8 ? (b[body + i] - 128) / 128f
                            : bits == 16 ? BitConverter.ToInt16(b, body + i * 2) / 32768f : 0;
                    clip.samples = n / Math.Max(1, clip.channels);
                    break;
                }
                pos = body + size + (size & 1);
            }
            return clip;
        }
    }
}
