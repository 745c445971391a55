/*
 * Openable container drawn from the Fridge image as two frames of 15 by 18 scaled units, with
 * frame 0 for the Closed sequence and frame 1 for Open.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace AloneXmas
{
    public class Fridge: OpenableContainer
    {
        public Fridge()
            : base()
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage("Fridge"), 15 * PixGame.PixelScale, 18 * PixGame.PixelScale);
            Animation.AddSequence("Closed", new int[] { 0 }, 0, false);
            Animation.AddSequence("Open", new int[] { 1 }, 0, false);

            // Held items are drawn 2 scaled pixels across and 10 down from the fridge.
            ItemXOffset = PixGame.PixelScale * 2;
            ItemYOffset = PixGame.PixelScale * 10;

            Name = "Fridge";
        }
    }
}
