/*
 * Side wall window that the player opens once and can then pass through. The first interact plays
 * a click and switches to the Open frame. Each later interact moves the entity to the far side of
 * the window's bounding box and reassigns its Room from its new position.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
    public class SideWindow : InteractableEntity
    {
        public bool Open { get; set; }

        public override string ActionString
        {
            get
            {
                return Open ? "Climb Through Window" : "Open Window";
            }
        }

        public SideWindow()
            : base()
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage("SideWindow"), 13 * PixGame.PixelScale, 20 * PixGame.PixelScale);
            Animation.AddSequence("Closed", new int[] {0}, 0, false);
            Animation.AddSequence("Open", new int[] {1}, 0, false);

            Open = false;
        }

        public override bool Interact(RoomObject entity)
        {
            if (Open)
            {
                // The side is chosen by comparing the entity's X with MidX. For example, with the
                // window spanning 100 to 139, an entity at X 90 moves to 139, and one at X 130
                // moves to 100 minus its width.
                if (entity.X < MidX)
                {
                    entity.X = BoundingBox.Right;
                }
                else
                {
                    entity.X = BoundingBox.Left - entity.Width;
                }

                // The room is looked up again from the new position, since the move may cross into
                // another room.
                entity.Room = AdventureGameState.Instance.GetContainingRoom(entity);
                PixGame.Instance.PlaySound("Ladder", Volume);
            }
            else
            {
                PixGame.Instance.PlaySound("Click", Volume);
                Animation.PlaySequence("Open");
                Open = true;
            }

            return true;
        }
    }
}
