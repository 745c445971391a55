/*
 * Moves an entity through to its OtherDoor. Interact refuses when the door is unpaired or
 * OpenAction returns true. Otherwise it plays the sound, centres the entity on the other door,
 * stands it on the far room's floor and switches its room. For the player it also snaps the camera
 * and fades in unless InstantTransport.
 */
using System;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// Leads to OtherDoor. A door without art is a plain 12x24 art pixel opening in the backdrop.
    /// </summary>
    public class Door : InteractableEntity
    {
        public string DoorSound { get; set; }

        /// <summary>
        /// Runs before passing through; returning true keeps the door shut.
        /// </summary>
        public Func<PixEntity, bool> OpenAction { get; set; }
        public Door OtherDoor { get; internal set; }
        public bool InstantTransport { get; set; }
        public float DoorEntityYOffset { get; set; }

        public override Rectangle BoundingBox
        {
            get
            {
                if (Image == null && Animation == null)
                {
                    // Without art the box is 12x24 art pixels; with PixelScale 4 that is 48x96
                    // screen pixels.
                    return new Rectangle((int)X, (int)Y, 12 * PixGame.PixelScale, 24 * PixGame.PixelScale);
                }
                return base.BoundingBox;
            }
        }

        public Door()
        {
            ActionString = "Open Door";
        }

        public Door(string imageName)
            : this()
        {
            InitializeFromSimpleImage(imageName);
        }

        public override bool Interact(RoomObject entity)
        {
            if (OtherDoor == null || (OpenAction != null && OpenAction(entity)))
            {
                return false;
            }
            if (DoorSound != null)
            {
                PixGame.Instance.PlaySound(DoorSound, Volume);
            }
            Rectangle other = OtherDoor.BoundingBox;
            // Centres on the destination's box, e.g. centre X 200 and entity width 40 give X 180.
            entity.X = other.Center.X - entity.Width / 2;
            // The destination door's offset applies, not this one's.
            entity.Y = OtherDoor.Room.FloorMid - entity.Height + OtherDoor.DoorEntityYOffset;
            entity.Room = OtherDoor.Room;
            if (entity == AdventureGameState.Instance.Player)
            {
                AdventureGameState.Instance.MoveCameraInstantly = true;
                if (!InstantTransport)
                {
                    AdventureGameState.Instance.FadeIn(0.4f);
                }
            }
            return true;
        }
    }
}
