using System;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// Anything placed in a room.
    /// </summary>
    public class RoomObject : Pix2DCollidableObject
    {
        public Room Room { get; set; }
        public float CollisionPriority { get; set; } = 0.5f;

        /// <summary>
        /// 1 in the current room, 0.3 in a neighbouring room of the same row, else 0.
        /// </summary>
        public float Volume
        {
            get
            {
                Room current = AdventureGameState.Instance != null ? AdventureGameState.Instance.CurrentRoom : null;
                if (Room == null || current == null)
                {
                    return 0;
                }
                if (Room == current)
                {
                    return 1;
                }
                return Room.StartY == current.StartY && Math.Abs(Room.StartX - current.StartX) <= Room.RoomWidth ? 0.3f : 0;
            }
        }

        public void InitializeFromSimpleImage(string imageName)
        {
            Image = PixGame.Instance.GetImage(imageName);
        }
    }
}
