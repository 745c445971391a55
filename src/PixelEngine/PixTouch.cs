/*
 * An immutable record of one touch: its ID, its state this frame and its screen position. The
 * input manager builds these from the mouse, always as ID 0.
 */
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    public class PixTouch
    {
        public PixTouch(int touchID, EPixTouchState touchState, Vector2 position)
        {
            TouchID = touchID;
            TouchState = touchState;
            Position = position;
        }

        public int TouchID { get; }
        public EPixTouchState TouchState { get; }
        public Vector2 Position { get; }
    }
}
