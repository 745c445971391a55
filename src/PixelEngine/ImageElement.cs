/*
 * Shows one whole image. Its measured size is the image size times Scale, and drawing copies the
 * full image into a rectangle of that size at the content offset, tinted white and faded by Alpha.
 */
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// Draws a whole image at Scale times its size.
    /// </summary>
    public class ImageElement : UIElement
    {
        private PixImage image;

        public ImageElement(PixImage image)
        {
            this.image = image;
            Scale = 1f;
        }

        public float Scale { get; set; }

        internal override Vector2 MeasureContent()
        {
            return new Vector2(image.Width, image.Height) * Scale;
        }

        protected override void DrawContents()
        {
            Rectangle source = new Rectangle(0, 0, image.Width, image.Height);
            // Sizes are truncated to int, so Scale 1.5 on a 5-pixel-wide image draws 7 pixels wide
            // while measuring 7.5.
            Rectangle dest = new Rectangle((int)contentLayout.Offset.X, (int)contentLayout.Offset.Y, (int)(image.Width * Scale), (int)(image.Height * Scale));
            PixGame.Instance.UIGraphicsContext.DrawImage(image, PixUI.Depth, ref source, ref dest, PixColor.White * Alpha);
        }
    }
}
