/*
 * Applies gravity to a room object each frame and keeps it inside the room's bounds. When it
 * crosses a side edge, it either stops at the wall or moves into whichever room now holds its
 * centre. Rising past the room top stops it at the ceiling, and reaching FloorLevel ends the fall
 * through Bounce. An item inside a container, or any object with no room, skips all of this.
 * Subclasses choose which edges are walls and what landing or hitting a wall does.
 */
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// A room object that falls to its FloorLevel and stops at room walls.
    /// </summary>
    public class MovingRoomObject : InteractableEntity
    {
        public float Gravity { get; set; } = 100 * PixGame.PixelScale;
        public float FloorLevel { get; set; }
        public bool CollidesWithCeiling { get; set; } = true;

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            InventoryItem item = this as InventoryItem;
            // A contained InventoryItem or a roomless object gets neither gravity nor bounds, so
            // it stays wherever its holder puts it.
            if (Room == null || (item != null && item.Container != null))
            {
                return;
            }
            // Gravity is an acceleration in screen pixels per second squared, so with the default
            // 100 * PixelScale, DY grows by that much for each second of falling.
            DY += Gravity * secondsElapsed;
            if (DX < 0 && X < Room.StartX)
            {
                if (CheckLeftEdge())
                {
                    X = Room.StartX;
                    HitWall();
                    return;
                }
                // If GetRoomAt gives null for the object's centre, the object keeps its old room
                // even though it is past the edge.
                Room = AdventureGameState.Instance.GetRoomAt(MidX, MidY) ?? Room;
            }
            else if (DX > 0 && X + Width > Room.EndX)
            {
                if (CheckRightEdge())
                {
                    X = Room.EndX - Width;
                    HitWall();
                    return;
                }
                Room = AdventureGameState.Instance.GetRoomAt(MidX, MidY) ?? Room;
            }
            if (CollidesWithCeiling && DY < 0 && Y < Room.StartY)
            {
                Y = Room.StartY;
                DY = 0;
            }
            // The test uses >=, so an object resting on the floor has its DY (just raised by
            // gravity) cleared by Bounce each frame and stays at rest.
            if (DY > 0 && Y + Height >= FloorLevel)
            {
                Y = FloorLevel - Height;
                Bounce();
            }
        }

        /// <summary>
        /// True when the left room edge is a wall for this object.
        /// </summary>
        public virtual bool CheckLeftEdge()
        {
            // An edge is a wall when the room says objects cannot pass at this height; by default
            // Room answers with its exit flag.
            return !Room.HasObjectLeft(Y);
        }

        public virtual bool CheckRightEdge()
        {
            return !Room.HasObjectRight(Y);
        }

        /// <summary>
        /// Called on landing on the floor.
        /// </summary>
        public virtual void Bounce()
        {
            // By default, landing also stops sideways motion, so a thrown item does not slide
            // along the floor.
            DY = 0;
            DX = 0;
        }

        public virtual void HitWall()
        {
            DX = 0;
        }
    }
}
