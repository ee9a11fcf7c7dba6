// The Unity engine's stand-in: textures kept as pixels in memory, sprites over them, and the renderer that shows one.
using System;
using StbImageSharp;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGBA32,
    }

    public class Texture2D : Object
    {
        public int width, height;
        public TextureFormat format;
        private bool mipChain;
        // Rows from the bottom up, as in Unity.
        internal Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            this.mipChain = mipChain;
            pixels = new Color[width * height];
        }

        public int mipmapCount => mipChain ? 1 + (int)Math.Log2(Math.Max(width, height)) : 1;

        public Color[] GetPixels() => (Color[])pixels.Clone();

        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();

        // Uploads to the graphics card in Unity; the pixels here are already where they are read.
        public void Apply()
        {
        }

        // Decodes PNG or JPG bytes into this texture; false where they are no image.
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            width = image.Width;
            height = image.Height;
            pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++)
            {
                int row = height - 1 - i / width, source = (row * width + i % width) * 4;
                pixels[i] = new Color(image.Data[source] / 255f, image.Data[source + 1] / 255f, image.Data[source + 2] / 255f, image.Data[source + 3] / 255f);
            }
            return true;
        }
    }

    public static class Graphics
    {
        public static void CopyTexture(Texture2D src, Texture2D dst) => dst.pixels = (Color[])src.pixels.Clone();
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        /// <summary>
        /// Rect, pivot and pixelsPerUnit are ignored here; Unity uses them to cut and place the
        /// sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture };
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
