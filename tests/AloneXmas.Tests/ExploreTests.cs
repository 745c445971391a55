/*
 * Drives the full game to check getting around: side exits and room edges, stairs and doors, the
 * window, and the letterbox and Look lines. Each test starts from Play, with the player in the
 * bedroom, and moves her either by held keys or by StandAt, which places her directly. ActionText
 * keeps only the Interact line of the letterbox. In<T> returns the first object of a type in a
 * named room; for Door it requires the exact type, so subclasses such as StairsUp are skipped.
 * Expected values such as 60 and 49 art pixels come from the game's room content.
 */
using System.Collections.Generic;
using System.Linq;
using AdventureLib;
using Microsoft.Xna.Framework.Input;
using PixelEngine;
using Xunit;

namespace AloneXmas.Tests
{
    public class ExploreTests
    {
        // The Interact line of the bottom letterbox (GameDriver.ActionText).
        private static string ActionText(GameDriver driver)
        {
            // The letterbox holds Interact and Drop lines separated by a newline; the first is
            // Interact.
            return driver.ActionText.Split('\n')[0];
        }

        private static T In<T>(GameDriver driver, string room) where T : RoomObject
        {
            // Without the exact-type check, In<Door> could return stairs, which also derive from
            // Door.
            return driver.Scene.Objects.OfType<T>().First(o => o.Room == driver.Room(room) && (typeof(T) != typeof(Door) || o.GetType() == typeof(Door)));
        }

        [Fact]
        public void WalksThroughSideDoorsWithTheCameraAndSoundsFollowing()
        {
            GameDriver driver = GameDriver.Play();
            Room bedroom = driver.Room("Bedroom");
            Room hallway = driver.Room("Hallway");
            float x = driver.Player.X;
            // Going back left for twice as long ends left of the start; Hold also sends one
            // release step.
            driver.Hold(Keys.Right, 0.3f);
            Assert.True(driver.Player.X > x);
            driver.Hold(Keys.Left, 0.6f);
            Assert.True(driver.Player.X < x);
            driver.Hold(Keys.Right, 2f);
            Assert.Same(hallway, driver.Player.Room);
            Assert.Same(hallway, driver.State.CurrentRoom);
            driver.Run(1f);
            // The camera centres the room: CameraX is StartX minus half of what the screen width
            // exceeds RoomWidth by.
            Assert.Equal(hallway.StartX - (driver.Game.ScreenWidth - Room.RoomWidth) / 2, driver.Scene.CameraX, 0);
            // Sounds: full here, quieter next door, silent a floor below.
            Assert.Equal(1f, In<KittyBed>(driver, "Hallway").Volume);
            Assert.Equal(0.3f, In<Bed>(driver, "Bedroom").Volume);
            Assert.Equal(0f, In<Sink>(driver, "Kitchen").Volume);
            // Snow falls over the view and clouds drift.
            Cloud cloud = driver.Find<Cloud>();
            float cloudX = cloud.X;
            // The snow is read from the particle system's private list; its 100 flakes move within
            // 0.5 s and all lie between one PixelScale above the camera top and the screen bottom.
            List<PixParticle> snowflakes = GameDriver.Field<List<PixParticle>>(driver.State.SnowParticleSystem, "particles");
            float[] snow = snowflakes.Select(p => p.Y).ToArray();
            driver.Run(0.5f);
            Assert.True(cloud.X > cloudX);
            Assert.Equal(100, snow.Length);
            Assert.NotEqual(snow, snowflakes.Select(p => p.Y).ToArray());
            Assert.All(snowflakes, p => Assert.InRange(p.Y, driver.Scene.CameraY - PixGame.PixelScale, driver.Scene.CameraY + driver.Game.ScreenHeight));
            // The bedroom has no left exit.
            driver.Hold(Keys.Left, 5f);
            Assert.Same(bedroom, driver.Player.Room);
            Assert.Equal(bedroom.StartMoveX, driver.Player.X);
        }

        [Fact]
        public void RoomEdgesBlockOrPassAsTheRoomsSay()
        {
            GameDriver driver = GameDriver.Play();
            // FrontYard's left exit leads to FrontStreet, whose walk stops 60 art pixels in.
            driver.StandAt(driver.Find<Santa>());
            driver.Hold(Keys.Left, 6f);
            Room street = driver.Room("FrontStreet");
            Assert.Same(street, driver.Player.Room);
            Assert.Equal(street.StartX + 60 * PixGame.PixelScale, driver.Player.X);
            // Coming back into the yard she says its line.
            driver.Hold(Keys.Right, 2f);
            Assert.Same(driver.Room("FrontYard"), driver.Player.Room);
            // Contains is used, so only the start of her line is matched.
            Assert.True(driver.Says("Our neighbor Mr. Peabody's"));
            // The back room ends at EndMoveX.
            Room backRoom = driver.Room("BackRoomFront");
            driver.StandAt(In<StairsDown>(driver, "BackRoomFront"));
            driver.Hold(Keys.Right, 3f);
            Assert.Same(backRoom, driver.Player.Room);
            // On the right edge, her right side rests on EndMoveX.
            Assert.Equal(backRoom.EndMoveX, driver.Player.X + driver.Player.Width);
            // The basement's left exit is the laundry room's side door; its walk stops at StartMoveX.
            Room laundry = driver.Room("LaundryRoom");
            driver.StandAt(In<StairsUp>(driver, "BackRoomBasement"));
            driver.Hold(Keys.Left, 1f);
            Assert.Same(laundry, driver.Player.Room);
            Assert.True(driver.Says("Looks like Dad"));
            driver.Hold(Keys.Left, 2f);
            Assert.Equal(laundry.StartMoveX, driver.Player.X);
            // The laundry room's StartMoveX sits 49 art pixels in from StartX.
            Assert.Equal(laundry.StartX + 49 * PixGame.PixelScale, laundry.StartMoveX);
        }

        [Fact]
        public void StairsAndDoorsLeadToTheirPairedDoor()
        {
            GameDriver driver = GameDriver.Play();
            (Door door, string to)[] ways =
            {
                (In<StairsUp>(driver, "Kitchen"), "Hallway"),
                (In<Door>(driver, "LivingRoom"), "Porch"),
            };
            foreach (var way in ways)
            {
                driver.StandAt(way.door);
                // The door's ActionString shows in the letterbox, Up goes through, and she arrives
                // centred on the paired door's bounding box.
                Assert.Contains(way.door.ActionString, ActionText(driver));
                driver.Press(Keys.Up);
                Assert.Same(driver.Room(way.to), driver.Player.Room);
                Assert.Equal(way.door.OtherDoor.BoundingBox.Center.X, driver.Player.MidX, 0);
            }
        }

        [Fact]
        public void WindowOpensFirstAndIsClimbedThroughNext()
        {
            GameDriver driver = GameDriver.Play();
            InsideWindow window = In<InsideWindow>(driver, "LivingRoom");
            OutsideWindow outside = In<OutsideWindow>(driver, "Porch");
            driver.StandAt(window);
            Assert.Equal("Open Window", ActionText(driver));
            // The first Up opens both halves of the window pair and leaves her in the living room;
            // later Ups climb through, back and forth.
            driver.Press(Keys.Up);
            Assert.Same(driver.Room("LivingRoom"), driver.Player.Room);
            Assert.True(window.Open);
            Assert.True(outside.Open);
            Assert.Equal("Open", window.Animation.CurrentSequence.Name);
            Assert.Equal("Open", outside.Animation.CurrentSequence.Name);
            Assert.Equal("Climb Through Window", ActionText(driver));
            driver.Press(Keys.Up);
            Assert.Same(driver.Room("Porch"), driver.Player.Room);
            driver.Run(0.2f);
            Assert.Equal("Climb Through Window", ActionText(driver));
            driver.Press(Keys.Up);
            Assert.Same(driver.Room("LivingRoom"), driver.Player.Room);
        }

        [Fact]
        public void LetterboxShowsTheActionAndLookSaysTheLookAtString()
        {
            GameDriver driver = GameDriver.Play();
            // By mouse: a click walks her to the mirror, a double-click on her looks at it.
            InteractableEntity mirror = driver.Scene.Objects.OfType<InteractableEntity>().First(o => o.Name == "Mirror");
            // Clicks are in screen coordinates, so CameraX is subtracted from the world position.
            driver.Click(mirror.MidX - driver.Scene.CameraX, 300);
            driver.Run(3f);
            Assert.Equal(mirror.MidX, driver.Player.MidX, 0);
            // Objects with no action show "Name: Look"; two clicks on her own position, or Up, say
            // the look line.
            Assert.Equal("Mirror: Look", ActionText(driver));
            float x = driver.Player.MidX - driver.Scene.CameraX;
            driver.Click(x, 300);
            driver.Click(x, 300);
            Assert.True(driver.Says("Looking good!"));
            driver.StandAt(driver.Find<GrandfatherClock>());
            driver.Press(Keys.Up);
            Assert.True(driver.Says("Broken, thank god."));
            // Where there is an action, Interact does it instead of looking.
            driver.StandAt(In<Bed>(driver, "Bedroom"));
            // The bed has an action, so its letterbox line is that action instead of Look.
            Assert.Equal("Go to Bed", ActionText(driver));
        }
    }
}
