// Stand-in for UnityEngine.Texture2D (Unity engine): pixels in memory (blank until set); EncodeToPNG writes a real PNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        readonly int w, h;
        readonly TextureFormat format;
        Color[] px;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The mipmap argument is dropped, so no mip levels exist, unlike Unity, which gives a
        /// texture created with true a full mip chain.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { w = width; h = height; this.format = format; }
        public int width { get { return w; } }
        Color[] P { get { return px ?? (px = new Color[w * h]); } }
        /// <summary>Nothing is rendered, so the screen read is opaque black.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (destX + x < w && destY + y < h) P[(destY + y) * w + destX + x] = Color.black;
        }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] c = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++) Array.Copy(P, (y + j) * w + x, c, j * blockWidth, blockWidth);
            return c;
        }
        public void SetPixels(Color[] colors) { Array.Copy(colors, P, w * h); }
        /// <summary>
        /// Empty here, where Unity's Apply uploads the changed pixels to the GPU; in this stub,
        /// reads come straight from the same array.
        /// </summary>
        public void Apply() { }
        public byte[] EncodeToPNG()
        {
            int n = format == TextureFormat.RGB24 ? 3 : 4;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = h - 1; y >= 0; y--) // PNG rows run top down, texture rows bottom up
                {
                    var row = new byte[1 + w * n]; // filter byte 0, then the pixels; written as one block (byte-wise writes are slow)
                    for (int x = 0; x < w; x++)
                    {
                        Color c = P[y * w + x];
                        row[1 + x * n] = B(c.r); row[2 + x * n] = B(c.g); row[3 + x * n] = B(c.b);
                        if (n == 4) row[4 + x * n] = B(c.a);
                    }
                    z.Write(row, 0, row.Length);
                }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            BE(ihdr, 0, w); BE(ihdr, 4, h); ihdr[8] = 8; ihdr[9] = (byte)(n == 3 ? 2 : 6);
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", raw.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static byte B(float v) { return (byte)Math.Round(Mathf.Clamp01(v) * 255); }
        static void BE(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[data.Length + 12];
            BE(b, 0, data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            data.CopyTo(b, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < b.Length - 4; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BE(b, b.Length - 4, (int)~crc);
            s.Write(b, 0, b.Length);
        }
    }
}
