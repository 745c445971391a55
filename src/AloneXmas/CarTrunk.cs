/*
 * Openable container drawn from the CarTrunk image as two frames of 7 by 8 units, each scaled by
 * PixGame.PixelScale, with frame 0 for the Closed sequence and frame 1 for Open.
 */
using Microsoft.Xna.Framework;
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
    public class CarTrunk : OpenableContainer
    {
        public CarTrunk()
            : base()
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage("CarTrunk"), 7 * PixGame.PixelScale, 8 * PixGame.PixelScale);
            Animation.AddSequence("Closed", new int[] { 0 }, 0, false);
            Animation.AddSequence("Open", new int[] { 1 }, 0, false);

            // Held items are drawn 1 scaled pixel across and 10 down from the trunk, with a depth
            // offset of 0.05.
            ItemXOffset = PixGame.PixelScale * 1;
            ItemYOffset = PixGame.PixelScale * 10;
            ItemDepthOffset = 0.05f;

            Name = "Trunk";
        }
    }
}
