/*
 * Window that acts as a door with instant transport and the Ladder sound. Without a linked
 * OtherDoor it shows no action and refuses interaction. The first interact opens both this window
 * and its partner. Once open, interacting uses the base door behaviour to move through.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
    public class Window : Door
    {
        public bool Open { get; set; }

        public override string ActionString
        {
            get
            {
                if (OtherDoor == null)
                {
                    return null;
                }
                else
                {
                    return Open ? "Climb Through Window" : "Open Window";
                }
            }
        }

        public Window()
            : base()
        {
            InstantTransport = true;
            DoorSound = "Ladder";
        }

        public override bool Interact(RoomObject entity)
        {
            if (OtherDoor == null)
            {
                return false;
            }

            if (!Open)
            {
                PixGame.Instance.PlaySound("Click", Volume);
                // The partner is opened as well, so both sides are open for the climb that
                // follows.
                OpenWindow();
                (OtherDoor as Window).OpenWindow();
                return true;
            }
            else
            {
                return base.Interact(entity);
            }
        }

        /// <summary>
        /// Subclasses override this to also switch to their Open frame.
        /// </summary>
        public virtual void OpenWindow()
        {
            Open = true;
        }
    }
}
