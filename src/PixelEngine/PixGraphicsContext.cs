/*
 * Draws through the running game's SpriteBatch. Every position goes through Offset, which is
 * either the negated scene camera or zero. Source rectangles come in screen pixels and are divided
 * down to texture pixels by the image's scale. Rectangles and text are built from the
 * image-drawing overloads: rectangles stretch the game's single white pixel, and text draws one
 * font glyph per character. Each method returns without drawing when the batch, image or font is
 * missing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PixelEngine
{
    /// <summary>
    /// Draws images, rectangles and text through the game's SpriteBatch, in world space (offset by
    /// the scene camera) or screen space. Does nothing without a graphics device.
    /// </summary>
    public class PixGraphicsContext
    {
        /// <summary>
        /// Chosen once at construction: true gives world space that follows the camera, false gives
        /// fixed screen space.
        /// </summary>
        private bool useCamera;

        public PixGraphicsContext(bool useCamera)
        {
            this.useCamera = useCamera;
        }

        /// <summary>
        /// Read afresh on every draw from the current scene; the camera is negated so a world point
        /// at the camera position lands at the screen origin. For example, camera (100, 50) puts
        /// world x 120 at screen x 20.
        /// </summary>
        private Vector2 Offset
        {
            get
            {
                PixScene scene = PixGame.Instance.Scene;
                return useCamera ? new Vector2(-scene.CameraX, -scene.CameraY) : Vector2.Zero;
            }
        }

        public void DrawImage(PixImage image, float depth, ref Rectangle sourceRect, ref Rectangle destRect, PixColor color)
        {
            SpriteBatch batch = PixGame.Instance.SpriteBatch;
            if (batch == null || image == null)
            {
                return;
            }
            Vector2 offset = Offset;
            // The offset is truncated toward zero before it is added, for example -12.7 becomes
            // -12; the width and height are kept, so the image stretches to fill destRect.
            Rectangle dest = new Rectangle(destRect.X + (int)offset.X, destRect.Y + (int)offset.Y, destRect.Width, destRect.Height);
            batch.Draw(image.Texture, dest, ToTexture(image, sourceRect), color.ToXna(), 0, Vector2.Zero, SpriteEffects.None, depth);
        }

        /// <summary>
        /// Forwards at scale 1 with no mirroring; sourceRect is taken by ref here but passed on as
        /// a copy.
        /// </summary>
        public void DrawImage(PixImage image, float x, float y, float depth, ref Rectangle sourceRect, PixColor color)
        {
            DrawImage(image, x, y, depth, sourceRect, color, 1f, false);
        }

        public void DrawImage(PixImage image, float x, float y, float depth, Rectangle sourceRect, PixColor color, float scale, bool mirrorX)
        {
            SpriteBatch batch = PixGame.Instance.SpriteBatch;
            if (batch == null || image == null)
            {
                return;
            }
            Vector2 position = new Vector2(x, y) + Offset;
            // The position is cast to int so sprites land on whole pixels. The scale is multiplied
            // by image.Scale because the source rectangle is now in texture pixels. For example,
            // with image.Scale 4, an 8-wide source becomes 2 texture pixels drawn 4 times as wide,
            // which gives 8 screen pixels.
            batch.Draw(image.Texture, new Vector2((int)position.X, (int)position.Y), ToTexture(image, sourceRect), color.ToXna(), 0,
                Vector2.Zero, scale * image.Scale, mirrorX ? SpriteEffects.FlipHorizontally : SpriteEffects.None, depth);
        }

        public void DrawRectangle(Rectangle rect, PixColor color, float depth)
        {
            // The single white pixel is tinted by color and stretched over rect, so the rectangle
            // is drawn solid in that color.
            PixImage pixel = PixGame.Instance.SingleWhitePixelImage;
            if (pixel == null)
            {
                return;
            }
            // This source covers the whole image in screen pixels, which is what ToTexture
            // expects.
            Rectangle source = new Rectangle(0, 0, pixel.Width, pixel.Height);
            DrawImage(pixel, depth, ref source, ref rect, color);
        }

        public void DrawText(PixFont font, string text, float x, float y, float depth, PixColor color, float scale)
        {
            if (font == null || PixGame.Instance.SpriteBatch == null)
            {
                return;
            }
            float startX = x;
            foreach (char c in text)
            {
                // A newline moves back to the starting x and down one cell height times scale, so
                // multi-line text stays left-aligned.
                if (c == '\n')
                {
                    x = startX;
                    y += font.CellHeight * scale;
                    continue;
                }
                DrawImage(font.Image, x, y, depth, font.GetGlyphRectangle(c), color, scale, false);
                // Every glyph advances by the same cell width. For example, CellWidth 8 at scale 3
                // moves x by 24 per character.
                x += font.CellWidth * scale;
            }
        }

        /// <summary>
        /// Integer division by the image scale. For example, at scale 4, (8, 16, 12, 4) becomes (2,
        /// 4, 3, 1); values that are not multiples of the scale are truncated.
        /// </summary>
        private static Rectangle ToTexture(PixImage image, Rectangle rect)
        {
            int s = image.Scale;
            return new Rectangle(rect.X / s, rect.Y / s, rect.Width / s, rect.Height / s);
        }
    }
}
