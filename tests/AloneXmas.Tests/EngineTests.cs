/*
 * Checks PixAnimation timing on a 30×10 image cut into three 10×10 frames, after constructing a
 * PixGame and nothing else.
 */
using PixelEngine;
using Xunit;

namespace AloneXmas.Tests
{
    public class EngineTests
    {
        [Fact]
        public void AnimationStartsOnItsFirstSequenceLoopsOrHoldsAndStepsEachFrame()
        {
            new PixGame(1280, 720);
            PixImage image = PixImage.FromColorData(new PixColor[30 * 10], 30, 10);
            PixAnimation animation = new PixAnimation(image, 10, 10);
            int steps = 0;
            animation.AddSequence("Walk", new[] { 0, 1, 2 }, 2f, true, () => steps++);
            animation.AddSequence("Once", new[] { 1, 2 }, 2f, false);
            Assert.Equal("Walk", animation.CurrentSequence.Name);
            // At 2 frames a second each frame lasts 0.5 s: 1.6 s advances three frames, 0 to 1 to
            // 2 and back to 0, running the step callback each time.
            animation.Update(1.6f);
            Assert.Equal(0, animation.CurrentFrame);
            Assert.Equal(3, steps);
            // 0.5 s more moves to frame 1; replaying the current sequence keeps it, and the
            // restart flag sends it back to 0.
            animation.Update(0.5f);
            // Playing the current sequence again does not restart it unless asked to.
            animation.PlaySequence("Walk");
            Assert.Equal(1, animation.CurrentFrame);
            animation.PlaySequence("Walk", 0f, true);
            Assert.Equal(0, animation.CurrentFrame);
            animation.PlaySequence("Once");
            // The non-looping sequence holds its last frame, 2, which is cut at x 20.
            animation.Update(5f);
            Assert.Equal(2, animation.CurrentSequence.Frames[animation.CurrentFrame]);
            Assert.Equal(new Microsoft.Xna.Framework.Rectangle(20, 0, 10, 10), animation.CurrentFrameRectangle);
        }
    }
}
