/*
 * Checks the opening sequence: the logo, the intro's camera pan and credits, the skip into the
 * bedroom, and her two frozen opening lines. Start begins at the logo and Launch at the intro, and
 * both are driven by GameDriver steps and key presses. The private alpha field of FadeCredits is
 * read by reflection to see how far a credit has faded in.
 */
using System;
using System.Linq;
using System.Reflection;
using AdventureLib;
using Microsoft.Xna.Framework.Input;
using PixelEngine;
using Xunit;

namespace AloneXmas.Tests
{
    public class StartTests
    {
        [Fact]
        public void LogoMovesOnToTheIntroWhichSkipsToTheBedroom()
        {
            GameDriver driver = GameDriver.Start(false);
            Assert.IsType<BrarafenLogoState>(driver.Game.CurrentGameState);
            // 2.5 seconds carries the logo over into InGame, where Enter skips the intro.
            driver.Run(2.5f);
            Assert.IsType<InGame>(driver.Game.CurrentGameState);
            driver.Press(Keys.Enter);
            driver.Run(9f);
            Assert.True(driver.State.GameStarted);
            Assert.IsType<Bedroom>(driver.Player.Room);
            Assert.Same(driver.Player.Room, driver.State.CurrentRoom);
        }

        [Fact]
        public void IntroPansDownPastTheCreditsAndRestsOnClickToStart()
        {
            GameDriver driver = GameDriver.Launch(false);
            // The camera's resting Y: one room height less the screen height plus the bottom
            // letterbox.
            float rest = Room.RoomHeight - driver.Game.ScreenHeight + driver.State.BottomLetterbox;
            Assert.InRange(driver.Scene.CameraY, -Room.RoomHeight * 4, -Room.RoomHeight * 3);
            // The pan starts three to four room heights above that and moves with CameraDY 40.
            Assert.Equal(40, driver.Scene.CameraDY);
            FieldInfo alphaField = typeof(FadeCredits).GetField("alpha", BindingFlags.NonPublic | BindingFlags.Instance);
            float lastY = driver.Scene.CameraY;
            float maxAlpha = 0;
            while (!driver.Says("Click to Start"))
            {
                driver.Step();
                // Each step must move the camera strictly down until "Click to Start" appears, and
                // the game must not start in the meantime.
                Assert.True(driver.Scene.CameraY > lastY);
                lastY = driver.Scene.CameraY;
                FadeCredits credits = driver.Scene.Objects.OfType<FadeCredits>().SingleOrDefault();
                // Keeps the highest alpha of any FadeCredits in the scene, so the test can show
                // some credit reached full opacity.
                maxAlpha = credits == null ? maxAlpha : Math.Max(maxAlpha, (float)alphaField.GetValue(credits));
                Assert.False(driver.State.GameStarted);
            }
            Assert.Equal(1f, maxAlpha);
            Assert.Equal(rest, driver.Scene.CameraY);
            Assert.Equal(0, driver.Scene.CameraDY);
            // The title fades out while the camera rests.
            driver.Run(1f);
            FadeCredits title = driver.Scene.Objects.OfType<FadeCredits>().Single();
            Assert.True((float)alphaField.GetValue(title) < 1f);
            // Left alone, the intro ends by itself in the bedroom.
            driver.Run(10f);
            Assert.False(driver.Says("Click to Start"));
            Assert.True(driver.State.GameStarted);
            Assert.IsType<Bedroom>(driver.Player.Room);
        }

        [Fact]
        public void PlayerSaysHerTwoLinesFrozenThenWalks()
        {
            GameDriver driver = GameDriver.Launch(false);
            driver.Press(Keys.Space);
            driver.Run(0.5f);
            float x = driver.Player.X;
            Assert.True(driver.Says("I just want to go to bed"));
            // While she is talking, four seconds of holding Right move on to the second line and
            // three more leave X unchanged; once that line has gone she walks.
            driver.Hold(Keys.Right, 4f);
            Assert.True(driver.Says("But I have to get the house"));
            Assert.False(driver.Says("I just want to go to bed"));
            driver.Hold(Keys.Right, 3f);
            Assert.Equal(x, driver.Player.X);
            driver.Run(1f);
            Assert.False(driver.Says("But I have to get the house"));
            driver.Hold(Keys.Right, 0.5f);
            Assert.True(driver.Player.X > x);
        }
    }
}
