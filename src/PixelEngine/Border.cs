/*
 * Wraps a UI element in a frame of fixed thickness. It adds the thickness on each side to the
 * measured size and shrinks the child's layout by the same amount.
 */
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// A frame of the given colour and thickness around its child.
    /// </summary>
    public class Border : UIElementWrapper
    {
        private PixColor color;
        private float thickness;

        public Border(PixColor color, float thickness)
        {
            this.color = color;
            this.thickness = thickness;
        }

        internal override Vector2 MeasureContent()
        {
            // The thickness counts on both sides, so a 20 by 10 child with thickness 2 measures 24
            // by 14.
            return base.MeasureContent() + new Vector2(2 * thickness);
        }

        public override void UpdateContentLayout()
        {
            // The layout is inset before the base call so the child is laid out in the inner
            // rectangle.
            contentLayout.Set(contentLayout.Offset.X + thickness, contentLayout.Offset.Y + thickness,
                contentLayout.Width - 2 * thickness, contentLayout.Height - 2 * thickness);
            base.UpdateContentLayout();
        }

        protected override void DrawContents()
        {
            // The frame colour fades with Alpha below 1, and the frame is drawn before the
            // contents.
            PixUI.DrawFrame(Layout, thickness, Alpha < 1 ? color * Alpha : color);
            base.DrawContents();
        }
    }
}
