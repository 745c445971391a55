using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace PixelEngine
{
    /// <summary>
    /// An image in screen pixels (art pixels times its scale). The texture is made on first draw,
    /// so sizes are known without a graphics device.
    /// </summary>
    public class PixImage
    {
        private string path;
        private PixColor[] colorData;
        private Texture2D texture;

        public int Width { get; private set; }
        public int Height { get; private set; }
        public int SpriteWidth { get; private set; }
        public int SpriteHeight { get; private set; }
        /// <summary>
        /// Screen pixels per texture pixel.
        /// </summary>
        public int Scale { get; private set; }

        public Texture2D Texture
        {
            get
            {
                GraphicsDevice device = PixGame.Instance.GraphicsDevice;
                if (texture == null && device != null)
                {
                    if (path != null)
                    {
                        texture = Texture2D.FromFile(device, path);
                    }
                    else
                    {
                        texture = new Texture2D(device, Width / Scale, Height / Scale);
                        Microsoft.Xna.Framework.Color[] data = new Microsoft.Xna.Framework.Color[colorData.Length];
                        for (int i = 0; i < data.Length; i++)
                        {
                            data[i] = colorData[i].ToXna();
                        }
                        texture.SetData(data);
                    }
                }
                return texture;
            }
        }

        /// <summary>
        /// Loads a PNG lazily; its size is read from the PNG header. Sprite sizes are in art pixels
        /// (0 = the whole image).
        /// </summary>
        public static PixImage FromFile(string path, int scale, int spriteWidth, int spriteHeight)
        {
            byte[] header = new byte[24];
            using (FileStream stream = File.OpenRead(path))
            {
                stream.ReadExactly(header, 0, header.Length);
            }
            int width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
            int height = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
            return new PixImage
            {
                path = path,
                Scale = scale,
                Width = width * scale,
                Height = height * scale,
                SpriteWidth = (spriteWidth > 0 ? spriteWidth : width) * scale,
                SpriteHeight = (spriteHeight > 0 ? spriteHeight : height) * scale
            };
        }

        public static PixImage FromColorData(PixColor[] data, int width, int height)
        {
            return new PixImage
            {
                colorData = (PixColor[])data.Clone(),
                Scale = 1,
                Width = width,
                Height = height,
                SpriteWidth = width,
                SpriteHeight = height
            };
        }
    }
}
