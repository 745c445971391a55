/*
 * Exercises PixelEngine pieces on their own: two credit rolls driven by direct Scene.Update calls,
 * the easing curves, and a DataFileSerializer round trip. Each credit test builds a new PixGame
 * and then reaches it through PixGame.Instance, and GetText reads FadeCredits' private text by
 * reflection. The assembly attribute turns off parallel runs for every test class here, since they
 * share that static instance and other singletons.
 */
using System;
using System.IO;
using PixelEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AloneXmas.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void FadeCreditsShowEachCreditInTurnAndFinishOnce()
        {
            new PixGame(1280, 720);
            int finished = 0;
            // FinishAction counts its calls so the test can prove the roll finishes exactly once,
            // not once for every update after the end.
            FadeCredits credits = new FadeCredits { Credits = new[] { "One", "Two" }, Centered = true, FinishAction = () => finished++ };
            PixGame.Instance.AddObject(credits);
            PixGame.Instance.Scene.Update(0.5f);
            Assert.Equal("One", GetText(credits));
            // In, Show, Out and Between take a second each, so the second credit shows after four.
            for (int i = 0; i < 8; i++)
            {
                // 0.5 s plus 8 × 0.51 s comes to 4.58 s, just past the four seconds, leaving a
                // margin for float sums.
                PixGame.Instance.Scene.Update(0.51f);
            }
            Assert.Equal("Two", GetText(credits));
            for (int i = 0; i < 20; i++)
            {
                // Another 20 × 0.51 = 10.2 s brings the total to 14.78 s, well past two credits at
                // four seconds each.
                PixGame.Instance.Scene.Update(0.51f);
            }
            Assert.True(credits.Finished);
            Assert.Equal(1, finished);
        }

        [Fact]
        public void ScrollingCreditsScrollUpAndFinishOnceGone()
        {
            new PixGame(1280, 720);
            int finished = 0;
            ScrollingCredits credits = new ScrollingCredits { Credits = new[] { "A", "B" }, FinishAction = () => finished++ };
            PixGame.Instance.AddObject(credits);
            PixGame.Instance.Scene.Update(1f);
            Assert.False(credits.Finished);
            for (int i = 0; i < 40; i++)
            {
                PixGame.Instance.Scene.Update(1f);
            }
            Assert.True(credits.Finished);
            Assert.Equal(1, finished);
            // After 41 one-second updates in all, the finished roll is no longer in the scene.
            Assert.False(PixGame.Instance.Scene.Contains(credits));
        }

        [Theory]
        [InlineData(EasingFunction.Linear, 0.25f, 0.25f, 0.25f, 0.25f)]
        [InlineData(EasingFunction.Step, 0.25f, 0f, 0f, 0f)]
        [InlineData(EasingFunction.Quadratic, 0.5f, 0.25f, 0.75f, 0.5f)]
        [InlineData(EasingFunction.Cubic, 0.5f, 0.125f, 0.875f, 0.5f)]
        [InlineData(EasingFunction.Quartic, 0.25f, 0.00390625f, 0.68359375f, 0.03125f)]
        [InlineData(EasingFunction.Quintic, 0.75f, 0.2373047f, 0.9990234f, 0.984375f)]
        [InlineData(EasingFunction.Sine, 0.5f, 0.2928932f, 0.7071068f, 0.5f)]
        public void EasingGivesEachCurve(EasingFunction function, float step, float easeIn, float easeOut, float easeInOut)
        {
            // The expected values follow the power forms: Quartic at 0.25 gives 0.25^4 =
            // 0.00390625 in, 1 − 0.75^4 = 0.68359375 out, and for in-out half the curve at twice
            // the step, 0.5 × 0.5^4 = 0.03125; each check holds to four decimal places.
            Assert.Equal(easeIn, Easing.Ease(step, function, EasingType.EaseIn), 4);
            Assert.Equal(easeOut, Easing.Ease(step, function, EasingType.EaseOut), 4);
            Assert.Equal(easeInOut, Easing.Ease(step, function, EasingType.EaseInOut), 4);
            // Type None returns the step unchanged, and the in-out form of every curve ends at
            // exactly 1.
            Assert.Equal(step, Easing.Ease(step, function, EasingType.None), 4);
            Assert.Equal(1f, Easing.EaseInOut(1f, function), 4);
        }

        [Fact]
        public void EasingBlendsAndRamps()
        {
            // Half acceleration lies midway between linear and the curve, negative is ease-out.
            Assert.Equal((0.5f + 0.25f) / 2, Easing.Ease(0.5f, 0.5f, EasingFunction.Quadratic), 4);
            Assert.Equal(0.75f, Easing.Ease(0.5f, -1f, EasingFunction.Quadratic), 4);
            // In-out with Cubic for the first half and Linear for the second: 0.25 maps to 0.5 ×
            // 0.5^3 = 0.0625, while 0.75 lies on the linear half and stays 0.75.
            Assert.Equal(0.0625f, Easing.EaseInOut(0.25f, EasingFunction.Cubic, EasingFunction.Linear), 4);
            Assert.Equal(0.75f, Easing.EaseInOut(0.75f, EasingFunction.Cubic, EasingFunction.Linear), 4);
            // RampUpDown rises to 1 at the midpoint and is back down to 0.5 at 0.75.
            Assert.Equal(0.5f, Easing.RampUpDown(0.75f), 4);
            Assert.Equal(1f, Easing.RampUpDown(0.5f), 4);
        }

        [Fact]
        public void DataFileSerializerWritesAndReadsBackInOrder()
        {
            string path = Path.GetTempFileName();
            Record record = new Record { Count = -7, Flags = 65535, Name = "ABCD" };
            new DataFileSerializer().Serialize(record, path);
            byte[] bytes = File.ReadAllBytes(path);
            // Order puts the ushort first, then the string, then the int.
            Assert.Equal(new byte[] { 255, 255, (byte)'A', (byte)'B', (byte)'C', (byte)'D', 249, 255, 255, 255 }, bytes);
            Record back = (Record)new DataFileSerializer().Deserialize(typeof(Record), path);
            Assert.Equal(-7, back.Count);
            Assert.Equal(65535, back.Flags);
            Assert.Equal("ABCD", back.Name);
            File.Delete(path);
        }

        private static string GetText(FadeCredits credits)
        {
            // The credit's text sits in the private creditText field, read here by reflection;
            // renaming that field leaves GetField returning null and GetText throwing.
            PixText text = (PixText)typeof(FadeCredits).GetField("creditText", System.Reflection.BindingFlags.NonPublic
                | System.Reflection.BindingFlags.Instance).GetValue(credits);
            return text.Text;
        }

        /// <summary>
        /// Its Order values differ from declaration order, so the byte check shows the serializer
        /// sorts by Order rather than following property order.
        /// </summary>
        public class Record
        {
            [DataFileElement(Order = 3)]
            public int Count { get; set; }

            [DataFileElement(Order = 1)]
            public ushort Flags { get; set; }

            [DataFileElement(Order = 2, FieldLength = 4)]
            public string Name { get; set; }
        }
    }
}
