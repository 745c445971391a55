/*
 * Walks an actor to a target in two steps. On the first idle update it enters the target's room at
 * the far edge if needed and sends the actor to the target's centre X. On the next idle update it
 * deactivates and runs onFound. Nothing happens while the target is in no room.
 */
using System;

namespace AdventureLib
{
    /// <summary>
    /// Walks to a target object, into its room if need be, then runs onFound.
    /// </summary>
    public class FindObjectBehavior : ActorBehavior
    {
        private RoomObject target;
        private Action onFound;
        private bool sent;

        public void StartFindObject(RoomObject target, Action onFound, bool flagA, bool flagB)
        {
            this.target = target;
            this.onFound = onFound;
            sent = false;
            Actor.Activate(this);
        }

        internal override void Update(BehavingActor actor, float secondsElapsed)
        {
            // The walk this behaviour starts also holds it here until it ends.
            if (actor.Walking || target.Room == null)
            {
                return;
            }
            if (!sent)
            {
                if (actor.Room != target.Room)
                {
                    actor.EnterRoomOf(target);
                }
                actor.GoToX(target.BoundingBox.Center.X);
                sent = true;
                return;
            }
            // Cleared before onFound, so a callback that restarts this behaviour is not undone.
            Active = false;
            if (onFound != null)
            {
                onFound();
            }
        }
    }
}
