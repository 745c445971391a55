/*
 * Draws a horizontal strip laid left to right from X: an optional start piece, numSegments copies
 * of the middle image, and an optional end piece. Width is the sum of these pieces, so the
 * object's bounds match what is drawn.
 */
using Microsoft.Xna.Framework;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// A horizontal strip of numSegments copies of the image baseName, with the end pieces
    /// baseName + "Start" and baseName + "End" unless left out.
    /// </summary>
    public class TiledObject : RoomObject
    {
        private PixImage start;
        private PixImage end;
        private int numSegments;

        public override float Width
        {
            // For example, a 3-pixel start, 4 segments of 8 and a 3-pixel end give 3 + 32 + 3 =
            // 38.
            get { return (start != null ? start.Width : 0) + Image.Width * numSegments + (end != null ? end.Width : 0); }
        }

        public TiledObject(string baseName, int numSegments)
            : this(baseName, numSegments, true, true)
        {
        }

        public TiledObject(string baseName, int numSegments, bool hasStart, bool hasEnd)
        {
            this.numSegments = numSegments;
            InitializeFromSimpleImage(baseName);
            start = hasStart ? PixGame.Instance.GetImage(baseName + "Start") : null;
            end = hasEnd ? PixGame.Instance.GetImage(baseName + "End") : null;
        }

        public override void Draw()
        {
            if (!Visible || graphicsContext == null)
            {
                return;
            }
            float x = X;
            // i = -1 is the start piece and i = numSegments is the end piece; a left-out piece is
            // skipped without moving x.
            for (int i = -1; i <= numSegments; i++)
            {
                PixImage image = i < 0 ? start : i == numSegments ? end : Image;
                if (image != null)
                {
                    // Y + Image.Height - image.Height aligns each piece's bottom with the middle
                    // image's bottom, whatever the piece's height.
                    graphicsContext.DrawImage(image, x, Y + Image.Height - image.Height, Depth,
                        new Rectangle(0, 0, image.Width, image.Height), Color, 1f, false);
                    x += image.Width;
                }
            }
        }
    }
}
