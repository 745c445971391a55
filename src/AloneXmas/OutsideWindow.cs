/*
 * Window seen from outside the house, with Closed and Open frames. On each draw a lit backdrop is
 * painted at the same position at depth minus 0.001. It uses the backdrop frame whose index
 * matches the window's current frame, so the backdrop changes when the window opens.
 */
using Microsoft.Xna.Framework;
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
    public class OutsideWindow : Window
    {
        private PixImage backgroundImage;

        public OutsideWindow()
            : base()
        {
            var image = PixGame.Instance.GetImage("Window");
            // Frames are half the image width: a 26-pixel-wide image gives two frames of 13
            // pixels, side by side.
            Animation = new PixAnimation(image, image.Width/2, image.Height);
            Animation.AddSequence("Closed", new int[] { 0 }, 0, false);
            Animation.AddSequence("Open", new int[] { 1 }, 0, false);
            backgroundImage = PixGame.Instance.GetImage("WindowOutsideLight");
        }

        public override void OpenWindow()
        {
            base.OpenWindow();
            Animation.PlaySequence("Open");
        }

        public override void Draw()
        {
            base.Draw();
            // The Closed frame picks backdrop frame 0, and the Open frame picks frame 1.
            Rectangle r = PixAnimation.GetFrameRectangle(backgroundImage, backgroundImage.SpriteWidth, backgroundImage.SpriteHeight, Animation.CurrentSequence.Frames[Animation.CurrentFrame]);
            graphicsContext.DrawImage(backgroundImage, X, Y,
                Depth - 0.001f,
                ref r,
                PixColor.White);
        }
    }
}
