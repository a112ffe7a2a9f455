// Stand-in for the Unity engine: textures, sprites and Resources.LoadAll (blank placeholder art).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Format and mip-chain are dropped here; in Unity they set the pixel layout and whether
        /// mipmaps exist.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        // The renderer is a stand-in: a capture is a blank image.
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        // An all-black RGB PNG of width x height.
        public byte[] EncodeToPNG()
        {
            int rowBytes = 1 + width * 3;
            MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[rowBytes];
                for (int i = 0; i < height; i++) z.Write(row, 0, rowBytes);
            }

            byte[] header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8; // bit depth
            header[9] = 2; // colour type RGB

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", packed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] chunk = new byte[8 + data.Length];
            WriteInt(chunk, 0, data.Length);
            for (int i = 0; i < 4; i++) chunk[4 + i] = (byte)type[i];
            Array.Copy(data, 0, chunk, 8, data.Length);
            byte[] crc = new byte[4];
            WriteInt(crc, 0, (int)Crc32(chunk, 4, chunk.Length));
            s.Write(chunk, 0, chunk.Length);
            s.Write(crc, 0, 4);
        }

        private static uint Crc32(byte[] data, int start, int end)
        {
            uint c = 0xFFFFFFFF;
            for (int i = start; i < end; i++)
            {
                c ^= data[i];
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xFFFFFFFF;
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public Texture2D texture { get; private set; }

        // pivot is given as a fraction of the rect and kept in pixels, as in Unity.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            Sprite s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            s.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.pixelsPerUnit = pixelsPerUnit;
            return s;
        }
    }

    public static partial class Resources
    {
        // One blank sprite per line of Resources/<path>.txt next to the program.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            // A path with no such file throws here, where Unity's LoadAll gives an empty array.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            Texture2D sheet = new Texture2D(16, 16);
            sheet.name = path;
            List<T> result = new List<T>();
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Length == 0) continue;
                Sprite s = Sprite.Create(sheet, new Rect(0f, 0f, 16f, 16f), new Vector2(0.5f, 0.5f));
                s.name = line;
                // A type other than Sprite fails on this cast, where Unity returns only assets of
                // the asked type.
                result.Add((T)(Object)s);
            }
            return result.ToArray();
        }
    }
}
