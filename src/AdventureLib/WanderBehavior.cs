using System.Linq;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// Walks to a random spot in the current room, pauses, and ends. With PickStuffUp he first goes
    /// to an item lying loose there that NPCs may take and picks it up; with MessWithStuff he
    /// carries it to the spot and sets it down there (without, he puts it back).
    /// </summary>
    public class WanderBehavior : ActorBehavior
    {
        private bool sent;
        private float pauseSeconds;
        private InventoryItem item;
        private bool carrying;

        public bool MessWithStuff { get; set; }
        public bool PickStuffUp { get; set; }

        public void StartWander()
        {
            sent = false;
            item = null;
            carrying = false;
            Actor.Activate(this);
        }

        internal override void Update(BehavingActor actor, float secondsElapsed)
        {
            // Taken by the player (or put away), the item is his no more.
            if (item != null && !item.IsLoose)
            {
                item = null;
                carrying = false;
            }
            if (carrying)
            {
                item.X = actor.MidX - item.Width / 2;
                item.Y = actor.MidY - item.Height / 2;
                item.Depth = actor.Depth - 0.01f;
                item.DY = 0;
            }
            if (actor.Walking || actor.Room == null)
            {
                return;
            }
            if (!sent)
            {
                item = PickStuffUp ? actor.Room.Objects.OfType<InventoryItem>()
                    .FirstOrDefault(i => i.NPCCanPickup && i.IsLoose && i.DX == 0 && i.DY == 0) : null;
                actor.GoToX(item != null ? item.MidX : RandomX(actor));
                pauseSeconds = 1f + PixGame.Random.Next() * 2f;
                sent = true;
                return;
            }
            if (item != null && !carrying && MessWithStuff)
            {
                carrying = true;
                actor.GoToX(RandomX(actor));
                return;
            }
            if (carrying)
            {
                item.Y = item.FloorLevel - item.Height;
            }
            item = null;
            carrying = false;
            pauseSeconds -= secondsElapsed;
            if (pauseSeconds <= 0)
            {
                Active = false;
            }
        }

        private static float RandomX(BehavingActor actor)
        {
            Room room = actor.Room;
            float range = room.EndMoveX - room.StartMoveX - 2 * actor.Width;
            return room.StartMoveX + actor.Width + PixGame.Random.Next() * range;
        }
    }
}
