using System.Collections.Generic;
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
            animation.Update(1.6f);
            Assert.Equal(0, animation.CurrentFrame);
            Assert.Equal(3, steps);
            animation.Update(0.5f);
            // Playing the current sequence again does not restart it unless asked to.
            animation.PlaySequence("Walk");
            Assert.Equal(1, animation.CurrentFrame);
            animation.PlaySequence("Walk", 0f, true);
            Assert.Equal(0, animation.CurrentFrame);
            animation.PlaySequence("Once");
            animation.Update(5f);
            Assert.Equal(2, animation.CurrentSequence.Frames[animation.CurrentFrame]);
            Assert.Equal(new Microsoft.Xna.Framework.Rectangle(20, 0, 10, 10), animation.CurrentFrameRectangle);
        }

        [Fact]
        public void ScriptedSequenceEndsStepsByCheckOrTimeAndBareStepsAtOnce()
        {
            List<string> started = new List<string>();
            bool ready = false;
            ScriptedSequence sequence = new ScriptedSequence
            {
                Steps = new[]
                {
                    new SequenceStep { StepLengthSeconds = 1f, StartAction = () => started.Add("timed") },
                    new SequenceStep { FinishCheck = s => ready, StartAction = () => started.Add("checked") },
                    new SequenceStep { StartAction = () => started.Add("bare") },
                    new SequenceStep { StepLengthSeconds = 1f, StartAction = () => started.Add("last") }
                }
            };
            sequence.Start();
            sequence.Update(0.5f);
            Assert.Equal(new[] { "timed" }, started);
            sequence.Update(0.6f);
            sequence.Update(5f);
            Assert.Equal(new[] { "timed", "checked" }, started);
            ready = true;
            sequence.Update(0.1f);
            sequence.Update(0.1f);
            Assert.Equal(new[] { "timed", "checked", "bare", "last" }, started);
        }

        [Fact]
        public void ColorsConvertBetweenHsvAndRgb()
        {
            PixColor color = PixColor.FromHSV(120f, 0.5f, 0.8f);
            Assert.Equal(new[] { 102, 204, 102 }, new int[] { color.R, color.G, color.B });
            color.GetHSV(out float hue, out float saturation, out float value);
            Assert.Equal(1 / 3f, hue, 3);
            Assert.Equal(0.5f, saturation, 2);
            Assert.Equal(0.8f, value, 2);
            PixColor faded = PixColor.White * 0.5f;
            Assert.Equal(128, faded.A);
        }
    }
}
