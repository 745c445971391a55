using System.Collections.Generic;
using System.Linq;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// An actor run by named behaviours; with none active, its IdleBehavior picks what to do next.
    /// </summary>
    public class BehavingActor : MovingActor
    {
        private Dictionary<string, ActorBehavior> behaviors = new Dictionary<string, ActorBehavior>();

        public bool ObeyObjectBounds { get; set; }

        /// <summary>
        /// Whether the actor may follow someone into another room.
        /// </summary>
        public bool CanOpenDoors { get; set; }
        public RandomBucket<string> SayTextBucket { get; set; }
        public IdleBehavior IdleBehavior { get; set; }

        public void AddBehavior(string name, ActorBehavior behavior)
        {
            behavior.Actor = this;
            behaviors[name] = behavior;
        }

        public ActorBehavior GetBehavior(string name)
        {
            ActorBehavior behavior;
            behaviors.TryGetValue(name, out behavior);
            return behavior;
        }

        public void ClearBehaviors()
        {
            foreach (ActorBehavior behavior in behaviors.Values)
            {
                behavior.Active = false;
            }
            StopWalking();
        }

        /// <summary>
        /// A line for FollowAndTalkBehavior; null stays silent.
        /// </summary>
        protected virtual string GetSomethingToSay()
        {
            return SayTextBucket != null ? SayTextBucket.Choose() : null;
        }

        internal string SomethingToSay()
        {
            return GetSomethingToSay();
        }

        internal void Activate(ActorBehavior behavior)
        {
            ClearBehaviors();
            behavior.Active = true;
        }

        /// <summary>
        /// Steps into the target's room at the edge away from it, to walk over from there.
        /// </summary>
        internal void EnterRoomOf(RoomObject target)
        {
            Room room = target.Room;
            Room = room;
            X = target.MidX > (room.StartX + room.EndX) / 2 ? room.StartMoveX : room.EndMoveX - Width;
            Y = room.FloorMid - Height;
            StopWalking();
        }

        public override void Update(float secondsElapsed)
        {
            ActorBehavior active = behaviors.Values.FirstOrDefault(b => b.Active);
            if (active != null)
            {
                active.Update(this, secondsElapsed);
            }
            else if (IdleBehavior != null)
            {
                IdleBehavior.Update(this, secondsElapsed);
            }
            base.Update(secondsElapsed);
        }
    }
}
