/*
 * A container whose size is its single child's desired size plus its own padding. It arranges that
 * child over its whole content area with fill set, so a Left/Top child without a set size fills
 * the wrapper. With no child it measures as empty and has nothing to draw or route to.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// Holds one child in its content area.
    /// </summary>
    public class UIElementWrapper : UIElement
    {
        public UIElement Child { get; set; }

        internal override IEnumerable<UIElement> Elements
        {
            get { return Child == null ? Enumerable.Empty<UIElement>() : new[] { Child }; }
        }

        internal override Vector2 MeasureContent()
        {
            return Child == null ? Vector2.Zero : Child.Measure();
        }

        public override void UpdateContentLayout()
        {
            base.UpdateContentLayout();
            if (Child != null)
            {
                Child.Arrange(contentLayout.Offset.X, contentLayout.Offset.Y, contentLayout.Width, contentLayout.Height, true);
            }
        }
    }
}
