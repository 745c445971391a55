/*
 * Portable ladder that is collapsed until it is used. Interacting extends it, except in the
 * hallway and the three bedrooms. Once extended, interacting moves the player to its bottom or its
 * top, depending on whether the player's Y is above the ladder's Y, and sets AlonePlayer.OnLadder
 * to match. Picking it up collapses it again.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
    public class Ladder : InventoryItem
    {
        /// <summary>
        /// Where the player's feet land, measured from the ladder's Y: at the bottom offset they
        /// land at the ladder's foot, and at the top offset 8 scaled pixels below its top edge.
        /// </summary>
        float bottomOffset;
        float topOffset;

        bool extended;

        bool CanExtend
        {
            get
            {
                return !(Room is Hallway)
                    && !(Room is Bedroom)
                    && !(Room is BedroomBrother)
                    && !(Room is BedroomParents);
            }
        }

        public override string ActionString
        {
            get
            {
                return extended ? "Climb Ladder" : "Extend Ladder";
            }
        }

        public Ladder()
            : base()
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage("Ladder"), 7 * PixGame.PixelScale, 27 * PixGame.PixelScale);
            Animation.AddSequence("Collapsed", new int[] {0}, 0, false);
            Animation.AddSequence("Extended", new int[] {1}, 0, false);
            Name = "Ladder";

            // Height is read once, after the animation has been assigned.
            bottomOffset = Height;
            topOffset = PixGame.PixelScale * 8;

            CollisionPriority -= 0.01f;

            CollidesWithCeiling = false;

            NPCCanPickup = false;

            Animation.PlaySequence("Collapsed");
            extended = false;
        }

        /// <summary>
        /// Allowed only while the player's Y is greater than the ladder's. With Y growing downward,
        /// this means the player's top is below the ladder's top, so the player is not up the
        /// ladder.
        /// </summary>
        public override bool CanPickup()
        {
            return AdventureGameState.Instance.Player.Y > this.Y;
        }

        public override InventoryItem Pickup(PixEntity entity, bool playSound)
        {
            Animation.PlaySequence("Collapsed");
            extended = false;
            return base.Pickup(entity, playSound);
        }

        /// <summary>
        /// Returns true after a climb or after extending it, and false when there is not enough
        /// room.
        /// </summary>
        public override bool Interact(RoomObject entity)
        {
            if (extended)
            {
                // A player above the ladder's top is sent down. For example, with the ladder at Y
                // 100, a player Height of 20 and a bottomOffset of 81, the player's Y becomes 161
                // and its feet rest at 181, the ladder's foot.
                if (AdventureGameState.Instance.Player.Y < Y)
                {
                    AdventureGameState.Instance.Player.Y = Y - AdventureGameState.Instance.Player.Height + bottomOffset;
                    InGame.Instance.Player.OnLadder = false;
                }
                else
                {
                    AdventureGameState.Instance.Player.Y = Y - AdventureGameState.Instance.Player.Height + topOffset;
                    AdventureGameState.Instance.Player.X = X + (Width - AdventureGameState.Instance.Player.Width)/2;
                    InGame.Instance.Player.OnLadder = true;

                    float px = AdventureGameState.Instance.Player.X;
                    // In the kitchen, reaching the top between 48 and 88 scaled pixels from the
                    // room start without holding the MixingBowl triggers a hint line.
                    if (Room is Kitchen &&
                        !(AdventureGameState.Instance.Player.Item is MixingBowl) &&
                        px > Room.StartX + PixGame.PixelScale * 48 &&
                        px < Room.StartX + PixGame.PixelScale * 88)
                    {
                        AdventureGameState.Instance.Player.SayText(
                            "There are ingredients\n" +
                            "up here, but I\n" +
                            "need a bowl.",
                        2);
                    }
                }

                PixGame.Instance.PlaySound("Ladder");
            }
            else if (CanExtend)
            {
                PixGame.Instance.PlaySound("LadderExtend");
                Animation.PlaySequence("Extended");
                extended = true;
            }
            else
            {
                // Refusing to extend is the only path that returns false.
                AdventureGameState.Instance.Player.SayText(
                    "There isn't enough\nroom here.",
                2);
                return false;
            }

            return true;
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
        }
    }
}
