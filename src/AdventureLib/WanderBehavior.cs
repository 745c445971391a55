using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// Walks to a random spot in the current room, pauses, and ends.
    /// </summary>
    public class WanderBehavior : ActorBehavior
    {
        private bool sent;
        private float pauseSeconds;

        public bool MessWithStuff { get; set; }
        public bool PickStuffUp { get; set; }

        public void StartWander()
        {
            sent = false;
            Actor.Activate(this);
        }

        internal override void Update(BehavingActor actor, float secondsElapsed)
        {
            if (actor.Walking || actor.Room == null)
            {
                return;
            }
            if (!sent)
            {
                Room room = actor.Room;
                float range = room.EndMoveX - room.StartMoveX - 2 * actor.Width;
                actor.GoToX(room.StartMoveX + actor.Width + PixGame.Random.Next() * range);
                pauseSeconds = 1f + PixGame.Random.Next() * 2f;
                sent = true;
                return;
            }
            pauseSeconds -= secondsElapsed;
            if (pauseSeconds <= 0)
            {
                Active = false;
            }
        }
    }
}
