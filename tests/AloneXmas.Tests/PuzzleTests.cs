/*
 * Solves the puzzles of the house through GameDriver, one test per puzzle, each from a fresh
 * Play() world. The helpers build on one another: StandLadderAt carries and extends the ladder,
 * AtLadderFoot keeps her clear of the sink, AddFromJar uses both to climb to a kitchen jar with
 * the bowl, and FetchXmasLight gets the replacement light. RunUntil waits, within a bound, for
 * timed behaviour such as Dad's working side or the tree's sparks. Several tests reach the world
 * through Brother.Instance, Santa.Instance and Furnace.Instance.
 */
using System;
using AdventureLib;
using Microsoft.Xna.Framework.Input;
using PixelEngine;
using Xunit;

namespace AloneXmas.Tests
{
    public class PuzzleTests
    {
        private static T In<T>(GameDriver d, string room) where T : RoomObject
        {
            // Delegates to the ItemTests helper so both classes find objects the same way.
            return ItemTests.In<T>(d, room);
        }

        private static void RunUntil(GameDriver d, Func<bool> done)
        {
            // Gives up after 600 steps without failing; the caller's next assertion then reports a
            // condition that never came true.
            for (int i = 0; i < 600 && !done(); i++)
            {
                d.Step();
            }
        }

        // Carries the ladder (empty hands) to the floor under the spot and extends it there.
        private static void StandLadderAt(GameDriver d, Ladder ladder, RoomObject spot)
        {
            d.StandAt(ladder);
            // Down takes the ladder here and, once she stands at the spot, drops it; the
            // one-second run lets it land before Up extends it.
            d.Press(Keys.Down);
            Assert.Same(ladder, d.Player.Item);
            d.StandAt(spot);
            d.Press(Keys.Down);
            d.Run(1f);
            AtLadderFoot(d, ladder);
            d.Press(Keys.Up);
        }

        // At the ladder's foot, stepping left of the kitchen sink where it stands beside the sugar jar.
        private static void AtLadderFoot(GameDriver d, Ladder ladder)
        {
            d.StandAt(ladder);
            Sink sink = ((Kitchen)d.Room("Kitchen")).Sink;
            if (ladder.Room == sink.Room && d.Player.BoundingBox.Intersects(sink.BoundingBox))
            {
                // Puts her right edge at the sink's left edge: with the sink at X 400 and a width
                // of 32 she stands at 368, no longer overlapping the sink.
                d.Player.X = sink.X - d.Player.Width;
            }
        }

        // Stands the ladder under the jar, picks up the bowl, climbs, adds the jar's ingredient, drops
        // the bowl and climbs down again. The brother, who follows her after the kitchen, is sent off
        // first so that Up does not tickle him.
        private static void AddFromJar(GameDriver d, Ladder ladder, MixingBowl bowl, RoomObject jar)
        {
            d.Scene.RemoveObject(Brother.Instance);
            StandLadderAt(d, ladder, jar);
            // With the ladder standing, she walks to the bowl she dropped earlier and takes it
            // back before climbing.
            d.InteractWith(bowl);
            Assert.Same(bowl, d.Player.Item);
            AtLadderFoot(d, ladder);
            d.Press(Keys.Up);
            Assert.True(d.Player.OnLadder);
            // At the top the jar's action wins over the ladder's, and she cannot walk off.
            d.Hold(Keys.Right, 0.3f);
            d.Press(Keys.Up);
            d.Press(Keys.Down);
            d.Run(1f);
            d.Press(Keys.Up);
            Assert.False(d.Player.OnLadder);
        }

        // Takes the wire cutters, cuts Mr. Peabody's tree cord and takes its light.
        private static void FetchXmasLight(GameDriver d)
        {
            d.InteractWith(In<Shelves>(d, "Garage"));
            Assert.IsType<WireCutters>(d.Player.Item);
            NeighborTree tree = In<NeighborTree>(d, "FrontYard");
            d.InteractWith(tree);
            // After the cut the tree's animation is Off, and Up takes the light from it.
            Assert.True(d.Says("Snip!"));
            Assert.Equal("Off", tree.Animation.CurrentSequence.Name);
            d.Press(Keys.Up);
            Assert.IsType<XmasLight>(d.Player.Item);
        }

        [Fact]
        public void BranchFromTheSnowmanDeflatesSanta()
        {
            GameDriver d = GameDriver.Play();
            Santa santa = Santa.Instance;
            // Field reads a private field; the sleigh-bell sound is present before the hit and
            // gone after it.
            Assert.NotNull(GameDriver.Field<PixSoundInstance>(santa, "sleighBells"));
            d.InteractWith(In<Snowman>(d, "BackRoomBack"));
            Assert.IsType<Branch>(d.Player.Item);
            d.InteractWith(santa);
            Assert.True(santa.Collapsed);
            Assert.Equal("Collapse", santa.Animation.CurrentSequence.Name);
            Assert.Null(GameDriver.Field<PixSoundInstance>(santa, "sleighBells"));
            Assert.Null(d.Player.Item);
            Assert.True(d.Says("Take that!"));
        }

        [Fact]
        public void NewLightInTheUnpluggedTreeMakesItTwinkle()
        {
            GameDriver d = GameDriver.Play();
            XmasTree tree = ((LivingRoom)d.Room("LivingRoom")).XmasTree;
            // Unplugged first, the tree gives up its bad bulb when she interacts, leaving Item
            // empty.
            d.InteractWith(tree.WallSocket);
            Assert.False(tree.WallSocket.Plugged);
            d.InteractWith(tree);
            Assert.Null(tree.Item);
            Assert.True(d.Says("This bad bulb"));
            FetchXmasLight(d);
            d.InteractWith(tree);
            Assert.True(tree.Repaired);
            Assert.Null(d.Player.Item);
            d.InteractWith(tree.WallSocket);
            // Plugged back in, half a second is enough for the repaired tree to become Ready and
            // twinkle.
            d.Run(0.5f);
            Assert.True(tree.Ready);
            Assert.Equal("Twinkle", tree.Animation.CurrentSequence.Name);
        }

        [Fact]
        public void PluggedTreeSparksAndRefusesTheLights()
        {
            GameDriver d = GameDriver.Play();
            XmasTree tree = ((LivingRoom)d.Room("LivingRoom")).XmasTree;
            // Waits, up to 600 steps, for a spark animation whose name starts with Zap.
            RunUntil(d, () => tree.Animation.CurrentSequence.Name.StartsWith("Zap"));
            Assert.StartsWith("Zap", tree.Animation.CurrentSequence.Name);
            d.InteractWith(tree);
            Assert.True(d.Says("I don't want to\nelectrocute myself!"));
            Assert.IsType<BadBulb>(tree.Item);

            FetchXmasLight(d);
            d.InteractWith(tree);
            Assert.True(d.Says("I don't want to\nelectrocute myself!"));
            d.InteractWith(tree.WallSocket);
            d.InteractWith(tree);
            // Unplugged now, the tree still holds the bad bulb, so the new light has no place to
            // go and stays in her hand.
            Assert.True(d.Says("There's no place\nto put it!"));
            Assert.IsType<XmasLight>(d.Player.Item);
            Assert.False(tree.Repaired);
        }

        [Fact]
        public void WrenchInTheToolboxBehindDadsBackFixesTheFurnace()
        {
            GameDriver d = GameDriver.Play();
            Dad dad = d.Find<Dad>();
            d.InteractWith(In<Cupboard>(d, "BedroomBrother"));
            Assert.IsType<Wrench>(d.Player.Item);
            d.StandAt(d.Find<ToolBox>());
            // While Dad is not working left, Up at the toolbox is refused and she keeps the
            // wrench.
            RunUntil(d, () => !dad.WorkingLeft);
            d.Press(Keys.Up);
            Assert.True(d.Says("I don't want Dad\nto see me..."));
            Assert.IsType<Wrench>(d.Player.Item);

            // Once he works left again the same Up takes the wrench, and the furnace starts only
            // after about two and a half seconds.
            RunUntil(d, () => dad.WorkingLeft);
            d.Press(Keys.Up);
            Assert.Null(d.Player.Item);
            Assert.False(Furnace.Instance.Running);
            d.Run(2.5f);
            Assert.True(Furnace.Instance.Running);
            Assert.True(d.Says("That should warm\nthings up."));
        }

        [Fact]
        public void CookiesAndMilkAreLeftForSanta()
        {
            GameDriver d = GameDriver.Play();
            Ladder ladder = In<Ladder>(d, "Backyard");
            MixingBowl bowl = (MixingBowl)In<Cupboard>(d, "DiningRoom").Item;
            d.InteractWith(In<Cupboard>(d, "DiningRoom"));
            // Drops the bowl so her hands are empty for StandLadderAt, which carries the ladder.
            d.Press(Keys.Down);
            // Rice goes in first even though it is wrong; the later ingredients still count and
            // the dough still forms.
            AddFromJar(d, ladder, bowl, In<JarRice>(d, "Kitchen"));
            Assert.True(d.Says("Rice? In cookies?"));
            AddFromJar(d, ladder, bowl, In<JarFlour>(d, "Kitchen"));
            Assert.True(d.Says("Flour, check!"));
            AddFromJar(d, ladder, bowl, In<JarSugar>(d, "Kitchen"));
            Assert.True(d.Says("Sugar, check!"));
            d.InteractWith(bowl);
            d.InteractWith(In<Table>(d, "Kitchen"));
            Assert.True(d.Says("Butter, check!"));
            // A second Up at the table is refused, so the butter is added only once.
            d.Press(Keys.Up);
            Assert.True(d.Says("I've already added\nthe Butter."));
            d.InteractWith(In<Fridge>(d, "Garage"));
            // The garage fridge gives the last ingredient; after it the bowl's Name reads Cookie
            // Dough.
            d.Press(Keys.Up);
            Assert.Equal("Cookie Dough", bowl.Name);

            Oven oven = In<Oven>(d, "Kitchen");
            // Interacting opens the oven, the first Up puts the dough in and the second starts
            // cooking; after 10.5 seconds the dough has become cookies.
            d.InteractWith(oven);
            d.Press(Keys.Up);
            Assert.IsType<CookieDough>(oven.Item);
            Assert.Null(d.Player.Item);
            d.Press(Keys.Up);
            Assert.Equal("Cooking", oven.Animation.CurrentSequence.Name);
            d.Run(10.5f);
            Assert.IsType<Cookies>(oven.Item);
            // Two Ups at the finished oven bring the cookies back to her hand.
            d.Press(Keys.Up);
            d.Press(Keys.Up);
            Assert.IsType<Cookies>(d.Player.Item);

            EndTable table = ((LivingRoom)d.Room("LivingRoom")).EndTable;
            // The cookies go onto the end table first, then the kitchen fridge gives the milk for
            // it; with both set, Up at the table confirms.
            d.InteractWith(table);
            d.InteractWith(In<Fridge>(d, "Kitchen"));
            d.Press(Keys.Up);
            Assert.IsType<Milk>(d.Player.Item);
            d.InteractWith(table);
            Assert.Null(d.Player.Item);
            d.Press(Keys.Up);
            Assert.True(d.Says("All set for Santa"));
        }

        [Fact]
        public void SinkWaterTurnsOnAndOff()
        {
            GameDriver d = GameDriver.Play();
            Sink sink = ((Kitchen)d.Room("Kitchen")).Sink;
            d.InteractWith(sink);
            Assert.True(sink.On);
            Assert.Equal("On", sink.Animation.CurrentSequence.Name);
            Assert.NotNull(GameDriver.Field<PixSoundInstance>(sink, "faucetSound"));
            // She still stands at the sink, so Up turns the same tap off and the faucet-sound
            // field is cleared.
            d.Press(Keys.Up);
            Assert.False(sink.On);
            Assert.Equal("Off", sink.Animation.CurrentSequence.Name);
            Assert.Null(GameDriver.Field<PixSoundInstance>(sink, "faucetSound"));
        }

        [Fact]
        public void LadderExtendsIsClimbedAndCollapsesWhenTaken()
        {
            GameDriver d = GameDriver.Play();
            Ladder ladder = In<Ladder>(d, "Backyard");
            Room kitchen = d.Room("Kitchen");
            StandLadderAt(d, ladder, In<JarFlour>(d, "Kitchen"));
            Assert.Equal("Extended", ladder.Animation.CurrentSequence.Name);
            d.Press(Keys.Up);
            Assert.True(d.Player.OnLadder);
            // Y grows downward, as the floor check below shows, so a smaller Y puts her above the
            // ladder's top edge.
            Assert.True(d.Player.Y < ladder.Y);
            // Without the bowl, the top of the ladder only says that a bowl is needed.
            Assert.True(d.Says("need a bowl."));
            d.Press(Keys.Up);
            Assert.False(d.Player.OnLadder);
            Assert.Equal(kitchen.FloorMid, d.Player.Y + d.Player.Height);
            // Down beside the standing ladder takes it, which collapses it again.
            d.Press(Keys.Down);
            Assert.Same(ladder, d.Player.Item);
            Assert.Equal("Collapsed", ladder.Animation.CurrentSequence.Name);
        }

        [Fact]
        public void LadderDoesNotExtendUpstairs()
        {
            GameDriver d = GameDriver.Play();
            Ladder ladder = In<Ladder>(d, "Backyard");
            // Dropped by the hallway kitty bed upstairs, the ladder refuses to extend and cannot
            // be climbed.
            StandLadderAt(d, ladder, In<KittyBed>(d, "Hallway"));
            Assert.True(d.Says("There isn't enough\nroom here."));
            Assert.Equal("Collapsed", ladder.Animation.CurrentSequence.Name);
            d.Press(Keys.Up);
            Assert.False(d.Player.OnLadder);
        }

        [Fact]
        public void GarageSwitchOpensAndClosesTheWayToTheBackyard()
        {
            GameDriver d = GameDriver.Play();
            Garage garage = (Garage)d.Room("Garage");
            WallSwitch wallSwitch = In<WallSwitch>(d, "Garage");
            d.InteractWith(wallSwitch);
            // The door takes time to move; 2.5 seconds lets it open fully before she walks left.
            d.Run(2.5f);
            Assert.True(garage.GarageDoor.Open);
            d.Hold(Keys.Left, 2.5f);
            Assert.IsType<Backyard>(d.Player.Room);
            d.Hold(Keys.Right, 1.5f);
            Assert.Same(garage, d.Player.Room);

            d.InteractWith(wallSwitch);
            d.Run(2.5f);
            Assert.False(garage.GarageDoor.Open);
            d.Hold(Keys.Left, 2.5f);
            Assert.Same(garage, d.Player.Room);
        }
    }
}
