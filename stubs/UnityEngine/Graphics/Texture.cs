// Stand-in for the Unity engine (UnityEngine): textures and sprites kept as pixel data.
using System;
using StbImageSharp;

namespace UnityEngine
{
    public enum TextureFormat { RGBA32 = 4 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    // Pixels are kept as RGBA bytes, row 0 at the bottom as Unity keeps them.
    public class Texture2D : Texture
    {
        byte[] data;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// format and mipChain are ignored, so pixels are always kept as four bytes each, while
        /// Unity honours the format and can build mipmaps.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            Resize(width, height);
        }

        void Resize(int w, int h)
        {
            width = w;
            height = h;
            data = new byte[w * h * 4];
        }

        static byte B(float v) => (byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255f);

        public Color GetPixel(int x, int y)
        {
            x = Math.Clamp(x, 0, width - 1);
            y = Math.Clamp(y, 0, height - 1);
            int i = (y * width + x) * 4;
            return new Color(data[i] / 255f, data[i + 1] / 255f, data[i + 2] / 255f, data[i + 3] / 255f);
        }

        public void SetPixel(int x, int y, Color c)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            int i = (y * width + x) * 4;
            data[i] = B(c.r); data[i + 1] = B(c.g); data[i + 2] = B(c.b); data[i + 3] = B(c.a);
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    result[j * blockWidth + i] = GetPixel(x + i, y + j);
            return result;
        }

        public void SetPixels(Color[] colors) => SetPixels(0, 0, width, height, colors);

        // Pixels written by the game show on screen as the colour at a point: "#RRGGBB".
        [NonSerialized] internal bool written;
        internal string Hex(float u, float v)
        {
            var c = GetPixel((int)(u * width), (int)(v * height));
            return string.Format("#{0:X2}{1:X2}{2:X2}", B(c.r), B(c.g), B(c.b));
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            written = true;
            if (colors == null || colors.Length < blockWidth * blockHeight)
                throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }

        /// <summary>
        /// Apply does nothing here because pixels are read straight from the byte array, while
        /// Unity uploads them to the GPU.
        /// </summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

        public bool LoadImage(byte[] bytes, bool markNonReadable = false)
        {
            ImageResult image;
            try { image = ImageResult.FromMemory(bytes, ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            Resize(image.Width, image.Height);
            int row = width * 4;
            for (int y = 0; y < height; y++)
                Buffer.BlockCopy(image.Data, (height - 1 - y) * row, data, y * row, row);
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// pivot and pixelsPerUnit are dropped in this stub, while Unity's Sprite keeps both.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { name = string.Empty, texture = texture, rect = rect };
        }
    }
}
