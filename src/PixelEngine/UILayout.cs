/*
 * A rectangle of position and size that only this assembly can change, through Set during Arrange.
 */
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// A laid-out screen rectangle.
    /// </summary>
    public class UILayout
    {
        public Vector2 Offset { get; internal set; }
        public float Width { get; internal set; }
        public float Height { get; internal set; }

        internal void Set(float x, float y, float width, float height)
        {
            Offset = new Vector2(x, y);
            Width = width;
            Height = height;
        }

        internal bool Contains(Vector2 point)
        {
            // The test is half-open: with offset 10 and width 20, x 10 is inside and x 30 is not,
            // so two adjacent rectangles never both claim a point.
            return point.X >= Offset.X && point.Y >= Offset.Y && point.X < Offset.X + Width && point.Y < Offset.Y + Height;
        }
    }
}
