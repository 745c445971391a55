/*
 * Snowball that is thrown rather than set down. While it is loose, each Update looks for the
 * closest Interactable it touches. Hitting the Brother makes him call out and wander, and hitting
 * Peabody calls Pelt. Either hit, a bounce or a wall ends in Explode, which plays a thump, bursts
 * nine particles and removes the ball from its room.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;
using System;
using System.Linq;
using System.Text;

namespace AloneXmas
{
    public class Snowball: InventoryItem
    {
        public override void AppendDropActionString(StringBuilder sb)
        {
            sb.Append("Throw Snowball");
        }

        /// <summary>
        /// While moving left in FrontStreet the ball reports the left edge at once; otherwise the
        /// base check decides.
        /// </summary>
        public override bool CheckLeftEdge()
        {
            if (Room is FrontStreet && DX < 0)
            {
                return true;
            }

            return base.CheckLeftEdge();
        }

        /// <summary>
        /// While moving right in the Porch the ball reports the right edge at once; otherwise the
        /// base check decides.
        /// </summary>
        public override bool CheckRightEdge()
        {
            if (Room is Porch && DX > 0)
            {
                return true;
            }

            return base.CheckRightEdge();
        }
        
        public Snowball()
            :base("Snowball")
        {
            Name = "Snowball";
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);

            // Collisions are checked only while Container is null, so a held snowball cannot hit
            // anything.
            if (Container == null)
            {
                var collidingWith = Scene.CheckClosestCollision(this, "Interactable");
                if (collidingWith != null)
                {
                    if (collidingWith is Brother)
                    {
                        Explode();
                        // Ow is chosen when Next() is below 0.5; otherwise the brother says Hey.
                        if (PixGame.Random.Next() < 0.5f)
                        {
                            (collidingWith as Brother).SayText("Ow!", 1);
                        }
                        else
                        {
                            (collidingWith as Brother).SayText("Hey!", 1);
                        }
                        (collidingWith as Brother).StartWander();
                    }
                    else if (collidingWith is Peabody)
                    {
                        Explode();
                        (collidingWith as Peabody).Pelt();
                    }
                }
            }
        }

        public override void Bounce()
        {
            Explode();
        }

        public override void HitWall()
        {
            Explode();
        }

        private void Explode()
        {
            PixGame.Instance.PlaySound("Thump", Volume);

            // SnowballParticle is shared, so the floor of this ball's room is set as its BaseY
            // right before each burst.
            InGame.Instance.SnowballParticle.BaseY = Room.FloorMid;
            for (int i = 0; i < 9; i++)
            {
                // Each of the nine particles starts at the ball's centre, with a fifth of its
                // horizontal speed and an upward speed of 30 scaled pixels.
                AdventureGameState.Instance.PixelParticleSystem.Emit("Snowball",
                    MidX, MidY,
                    DX * 0.2f, -PixGame.PixelScale * 30, 0.1f,
                    new PixColor(233, 233, 233));
            }
            // Removal comes last, because Room is still read above.
            Room.RemoveObject(this);
        }

        public override bool Drop(RoomObject entity, bool useMomentum)
        {
            // The thrower's facing is taken from whether its current sequence name ends in Left.
            bool isLeft = entity.Animation.CurrentSequence.Name.EndsWith("Left");

            // The ball starts centred on the thrower's left or right edge, at mid height.
            float x = isLeft ? entity.X - Width/2f : entity.BoundingBox.Right - Width/2f;
            Drop(x, entity.MidY, entity.Room);

            // The launch is 100 scaled pixels across and 40 upward. With a scale of 3, that gives
            // a DX of 300 (or -300 for a left throw) and a DY of -120.
            DX = PixGame.PixelScale * 100f;
            DY = PixGame.PixelScale * -40f;
            if (isLeft)
            {
                DX = -DX;
            }

            return true;
        }
    }
}
