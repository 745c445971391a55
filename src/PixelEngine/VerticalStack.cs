/*
 * Stacks its children downwards. Measuring gives the widest child's width and the sum of the
 * children's heights. Arranging gives each child a slot of the full content width and its own
 * desired height, starting where the previous child ended.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// Children top to bottom, each at its own height.
    /// </summary>
    public class VerticalStack : UIElement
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
                size.X = System.Math.Max(size.X, childSize.X);
                size.Y += childSize.Y;
            }
            return size;
        }

        public override void UpdateContentLayout()
        {
            base.UpdateContentLayout();
            float y = contentLayout.Offset.Y;
            foreach (UIElement child in Children)
            {
                // Fill is off, so a Left child keeps its desired width while a Stretch child takes
                // the full width. Children of heights 10 and 18 at content y 4 are placed at 4 and
                // 14.
                child.Arrange(contentLayout.Offset.X, y, contentLayout.Width, child.DesiredSize.Y, false);
                y += child.DesiredSize.Y;
            }
        }
    }
}
