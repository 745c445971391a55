/*
 * Overlays its children in one shared area. Measuring makes the dock as wide as its widest child
 * and as tall as its tallest, and layout then arranges each child over the dock's whole content
 * rectangle.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// Children share one area, drawn in order (later on top).
    /// </summary>
    public class Dock : UIElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();

        internal override IEnumerable<UIElement> Elements
        {
            get { return Children; }
        }

        internal override Vector2 MeasureContent()
        {
            Vector2 size = Vector2.Zero;
            foreach (UIElement child in Children)
            {
                Vector2 childSize = child.Measure();
                // Absolutely placed children (cursors) do not size the dock.
                if (child.HorizontalAlignment != EHorizontalAlignment.Absolute)
                {
                    // Width and height are taken separately, so a child that is absolute in one
                    // direction still sizes the other; children of 10x40 and 30x20 give a 30x40
                    // dock.
                    size.X = System.Math.Max(size.X, childSize.X);
                }
                if (child.VerticalAlignment != EVerticalAlignment.Absolute)
                {
                    size.Y = System.Math.Max(size.Y, childSize.Y);
                }
            }
            return size;
        }

        public override void UpdateContentLayout()
        {
            base.UpdateContentLayout();
            foreach (UIElement child in Children)
            {
                // Each child is arranged over the full content rectangle rather than a slice of
                // it.
                child.Arrange(contentLayout.Offset.X, contentLayout.Offset.Y, contentLayout.Width, contentLayout.Height, true);
            }
        }
    }
}
