/*
 * Lays children out in a row. Measuring sums the child widths plus the spacing and takes the
 * tallest height; layout then places each child at its measured width and moves right by that
 * width plus ChildSpacing.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// Children left to right, each at its own width, ChildSpacing apart.
    /// </summary>
    public class HorizontalStack : UIElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
        public float ChildSpacing { get; set; }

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
                size.X += childSize.X;
                size.Y = System.Math.Max(size.Y, childSize.Y);
            }
            // Spacing goes only between children: widths 10, 20 and 30 with spacing 4 measure 68
            // wide, and Max keeps an empty stack at zero instead of minus one gap.
            size.X += ChildSpacing * System.Math.Max(0, Children.Count - 1);
            return size;
        }

        public override void UpdateContentLayout()
        {
            base.UpdateContentLayout();
            float x = contentLayout.Offset.X;
            foreach (UIElement child in Children)
            {
                // The width comes from the child's DesiredSize, not from contentLayout, so a wider
                // content area leaves free room at the right end; every child gets the full
                // content height.
                child.Arrange(x, contentLayout.Offset.Y, child.DesiredSize.X, contentLayout.Height, false);
                x += child.DesiredSize.X + ChildSpacing;
            }
        }
    }
}
