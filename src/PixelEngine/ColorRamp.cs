/*
 * UI element that draws one image stretched into a fixed width-by-height box at its layout
 * position, multiplied by a tint color.
 */
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    public class ColorRamp : UIElement
    {
        private PixImage image;
        /// <summary>
        /// srcRect covers the whole image; destRect keeps the constructor size, and only its
        /// position follows layout.
        /// </summary>
        private Rectangle srcRect;
        private Rectangle destRect;

        private PixColor color;
        public PixColor Color {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        public ColorRamp(PixImage image, int width, int height)
        {
            this.image = image;
            Color = PixColor.White;
            this.srcRect = new Rectangle(0, 0, image.Width, image.Height);
            this.destRect = new Rectangle(0, 0, width, height);
        }

        public override void UpdateContentLayout()
        {
            base.UpdateContentLayout();

            destRect.X = (int)contentLayout.Offset.X;
            destRect.Y = (int)contentLayout.Offset.Y;
        }

        protected override void DrawContents()
        {
            if (!Visible)
                return;

            float elementDepth = 0.5f;
            // Drawn with Color as the tint, which ColorPicker changes to recolor the saturation
            // gradient.
            PixGame.Instance.UIGraphicsContext.DrawImage(image, elementDepth, ref srcRect, ref destRect, Color);
        }
    }
}
