/*
 * Window seen from inside the house, with Closed and Open frames. On each draw a sky image is
 * painted at the same position at depth minus 0.001. It uses the sky frame whose index matches the
 * window's current frame, so the sky image changes along with the window.
 */
using Microsoft.Xna.Framework;
using PixelEngine;
using AdventureLib;

namespace AloneXmas
{
    public class InsideWindow : Window
    {
        private PixImage backgroundImage;

        public InsideWindow()
            : base()
        {
            Animation = new PixAnimation("Window");
            Animation.AddSequence("Closed", new int[] { 0 }, 0, false);
            Animation.AddSequence("Open", new int[] { 1 }, 0, false);
            backgroundImage = PixGame.Instance.GetImage("WindowBackgroundSky");
        }

        public override void OpenWindow()
        {
            base.OpenWindow();
            Animation.PlaySequence("Open");
        }

        public override void Draw()
        {
            base.Draw();
            // The frame index comes from the current sequence: Closed gives 0 and Open gives 1.
            Rectangle r = PixAnimation.GetFrameRectangle(backgroundImage, backgroundImage.SpriteWidth, backgroundImage.SpriteHeight, Animation.CurrentSequence.Frames[Animation.CurrentFrame]);
            graphicsContext.DrawImage(backgroundImage, X, Y,
                Depth - 0.001f,
                ref r,
                PixColor.White);
        }
    }
}
