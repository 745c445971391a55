using System;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// Walks left and right (ForceMove for one frame, or GoToX), plays WalkLeft/WalkRight, and
    /// passes into the neighbouring room through exits and side doors.
    /// </summary>
    public class MovingActor : Speaker
    {
        private float? targetX;

        public float RunSpeed { get; set; } = 500 * PixGame.PixelScale;

        /// <summary>
        /// -1, 0 or +1: a push for this frame only (keys or touch).
        /// </summary>
        public float ForceMove { get; set; }

        protected bool FacingLeft { get; private set; }

        /// <summary>
        /// Walking speed in screen pixels per second (40 art pixels a second for RunSpeed 500).
        /// </summary>
        protected float WalkSpeed { get { return RunSpeed * 0.08f; } }

        internal bool Walking { get { return targetX != null; } }

        public void GoToX(float x)
        {
            targetX = x;
        }

        internal void StopWalking()
        {
            targetX = null;
        }

        /// <summary>
        /// Moves by the speed worked out on the last update, then works out the next one, so a
        /// subclass that zeroes DX after this (the player on a ladder) stays put.
        /// </summary>
        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            float direction = Math.Sign(ForceMove);
            ForceMove = 0;
            if (direction != 0)
            {
                targetX = null;
            }
            else if (targetX != null)
            {
                float distance = targetX.Value - MidX;
                if (Math.Abs(distance) <= WalkSpeed * secondsElapsed)
                {
                    X += distance;
                    targetX = null;
                }
                else
                {
                    direction = Math.Sign(distance);
                }
            }
            DX = direction * WalkSpeed;
            if (DX != 0)
            {
                FacingLeft = DX < 0;
                Animation.PlaySequence(FacingLeft ? "WalkLeft" : "WalkRight");
            }
            Animation.CurrentSequence.AnimationSpeed = Math.Abs(DX) * 0.02f;
            if (DX == 0)
            {
                Stand();
            }
            // After the next speed is worked out, so a shut passage (the upsell) halts it.
            KeepInRoom();
        }

        /// <summary>
        /// Shows the standing pose; by default the walk frame is held.
        /// </summary>
        protected virtual void Stand()
        {
        }

        private void KeepInRoom()
        {
            Room room = Room;
            if (room == null)
            {
                return;
            }
            bool obeyBounds = !(this is BehavingActor) || ((BehavingActor)this).ObeyObjectBounds;
            float minX = obeyBounds ? room.StartMoveX : room.StartX;
            float maxX = obeyBounds ? room.EndMoveX : room.EndX;
            if (X < minX)
            {
                Room next = minX <= room.StartX ? AdventureGameState.Instance.GetPassage(room, true, this) : null;
                if (next == null)
                {
                    X = minX;
                    Halt();
                }
                else if (MidX < room.StartX)
                {
                    Room = next;
                }
            }
            else if (X + Width > maxX)
            {
                Room next = maxX >= room.EndX ? AdventureGameState.Instance.GetPassage(room, false, this) : null;
                if (next == null)
                {
                    X = maxX - Width;
                    Halt();
                }
                else if (MidX >= room.EndX)
                {
                    Room = next;
                }
            }
        }

        private void Halt()
        {
            DX = 0;
            targetX = null;
        }
    }
}
