/*
 * Holds one recognised pointer gesture and the position where it ended; it cannot change once
 * built.
 */
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    public class PixGesture
    {
        public PixGesture(EPixGestureType gestureType, Vector2 position)
        {
            GestureType = gestureType;
            Position = position;
        }

        public EPixGestureType GestureType { get; }
        public Vector2 Position { get; }
    }
}
