using System;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// Catches up to FollowOffset from the target, following it into other rooms when the actor can
    /// open doors, and now and then says something when the room is quiet.
    /// </summary>
    public class FollowAndTalkBehavior : ActorBehavior
    {
        private RoomObject target;
        private float talkSeconds;

        public float FollowOffset { get; set; }

        public void StartFollow(RoomObject target)
        {
            this.target = target;
            talkSeconds = 2f;
            Actor.Activate(this);
        }

        internal override void Update(BehavingActor actor, float secondsElapsed)
        {
            if (target.Room == null)
            {
                return;
            }
            if (actor.Room != target.Room)
            {
                if (!actor.CanOpenDoors)
                {
                    return;
                }
                actor.EnterRoomOf(target);
            }
            float distance = Math.Abs(actor.MidX - target.MidX);
            // Never backs away, so the player can walk up to the actor (to tickle the brother).
            if (!actor.Walking && distance > FollowOffset * 1.5f)
            {
                actor.GoToX(target.MidX + (actor.MidX < target.MidX ? -FollowOffset : FollowOffset));
            }
            talkSeconds -= secondsElapsed;
            if (talkSeconds <= 0 && actor.Room.SecondsSinceLastSpeech > 4f)
            {
                talkSeconds = 4f + PixGame.Random.Next() * 4f;
                string text = actor.SomethingToSay();
                if (text != null)
                {
                    actor.SayText(text, 2.5f);
                }
            }
        }
    }
}
