// Stand-in for UnityEngine.ScreenCapture (Unity is not here): nothing is drawn, so the capture is a blank grey
// PNG of the screen's size, written not at once but by the frame loop's next pass over its hooks, as Unity
// writes it after a frame renders (relative paths go under Engine.DataPath).
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        static readonly List<string> pending = new List<string>();

        public static void CaptureScreenshot(string filename, int superSize = 1)
        {
            pending.Add(Path.IsPathRooted(filename) ? filename : Path.Combine(Engine.DataPath, filename));
            Engine.AddFrameHook(WritePending);
            Engine.AddResetHook(pending.Clear);
        }

        static void WritePending()
        {
            foreach (string path in pending.ToArray()) Write(path);
            pending.Clear();
        }

        static void Write(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            int w = Screen.width, h = Screen.height;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                var row = new byte[w + 1]; // filter byte 0, then one grey byte per pixel
                for (int x = 1; x <= w; x++) row[x] = 128;
                for (int y = 0; y < h; y++) z.Write(row);
            }
            var ihdr = new byte[13];
            Put(ihdr, 0, (uint)w);
            Put(ihdr, 4, (uint)h);
            ihdr[8] = 8; // 8-bit greyscale
            using var f = File.Create(path);
            f.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(f, "IHDR", ihdr);
            Chunk(f, "IDAT", raw.ToArray());
            Chunk(f, "IEND", new byte[0]);
        }

        static void Put(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
            data.CopyTo(body, 4);
            var n = new byte[4];
            Put(n, 0, (uint)data.Length);
            s.Write(n);
            s.Write(body);
            Put(n, 0, Crc(body));
            s.Write(n);
        }

        static uint Crc(byte[] b)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte x in b)
            {
                c ^= x;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return ~c;
        }
    }
}
