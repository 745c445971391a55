/*
 * Plays the snowball mechanics and the final bedtime through GameDriver, using
 * BrotherTests.RunUntil by static import. The bed test clears the house in the order the bed's
 * refusals name: Santa, tree lights, furnace, brother, sink, then the caroling neighbour. Each
 * Refuses call interacts with the bed, checks the line and that she is not asleep, then runs 2.5 s
 * before the next try. Some goals are set directly, such as Furnace.Instance.Running or items put
 * in hand, instead of being played. Face turns her with one frame of an arrow key then one
 * without.
 */
using System.Collections.Generic;
using System.Linq;
using AdventureLib;
using Microsoft.Xna.Framework.Input;
using PixelEngine;
using Xunit;
using static AloneXmas.Tests.BrotherTests;

namespace AloneXmas.Tests
{
    public class EndingTests
    {
        [Fact]
        public void SnowballsAreMadeAndBurstOnTheGroundAndOnTheBrother()
        {
            GameDriver d = GameDriver.Play();
            Brother brother = Brother.Instance;
            // Indoors Down makes nothing.
            d.Press(Keys.Down);
            Assert.Null(d.Player.Item);
            // The kitchen visit comes first so the brother starts following her and ends up
            // outside with her.
            d.StandAt(((Kitchen)d.Room("Kitchen")).Sink);
            Santa santa = Santa.Instance;
            d.StandAt(santa);
            Assert.True(RunUntil(d, 40f, () => brother.Room == santa.Room));
            d.Run(3f);
            // His side is read after he has had 3 s to settle beside her.
            bool brotherLeft = brother.MidX < d.Player.MidX;

            // Thrown away from him, it bursts on the ground or a wall.
            d.Press(Keys.Down);
            // The first Down makes a snowball in hand, the second throws it.
            Snowball snowball = Assert.IsType<Snowball>(d.Player.Item);
            Face(d, !brotherLeft);
            d.Press(Keys.Down);
            Assert.Null(d.Player.Item);
            // A burst shows as the snowball leaving the scene and particles in the particle
            // system's private list.
            Assert.True(RunUntil(d, 3f, () => !d.Scene.Contains(snowball)));
            Assert.NotEmpty(GameDriver.Field<List<PixParticle>>(AdventureGameState.Instance.PixelParticleSystem, "particles"));

            // Thrown at him, he complains.
            d.Run(2f);
            Face(d, brotherLeft);
            d.Press(Keys.Down);
            snowball = Assert.IsType<Snowball>(d.Player.Item);
            d.Press(Keys.Down);
            // Either complaint passes.
            Assert.True(RunUntil(d, 3f, () => d.Says("Ow!") || d.Says("Hey!")));
            Assert.False(d.Scene.Contains(snowball));
        }

        [Fact]
        public void BedRefusesUntilTheHouseIsQuietThenTheEndingPlays()
        {
            GameDriver d = GameDriver.Play();
            Bed bed = d.Find<Bed>();
            LivingRoom living = (LivingRoom)d.Room("LivingRoom");
            Sink sink = ((Kitchen)d.Room("Kitchen")).Sink;
            Refuses(d, bed, "That stupid noisy\nSanta");

            // Santa: the branch from the snowman.
            d.InteractWith(d.Find<Snowman>());
            d.InteractWith(Santa.Instance);
            Assert.True(Santa.Instance.Collapsed);
            Refuses(d, bed, "I need the tree lights");

            // Tree (NewLightInTheUnpluggedTreeMakesItTwinkle plays the light from Peabody's tree).
            d.InteractWith(living.XmasTree.WallSocket);
            d.InteractWith(living.XmasTree);
            Assert.Null(living.XmasTree.Item);
            d.Player.Item = new XmasLight();
            d.InteractWith(living.XmasTree);
            d.InteractWith(living.XmasTree.WallSocket);
            Assert.True(living.XmasTree.Ready);
            Refuses(d, bed, "Brr...");

            // Furnace (WrenchInTheToolboxBehindDadsBackFixesTheFurnace plays Dad's repair).
            Furnace.Instance.Running = true;
            Refuses(d, bed, "I need to get my\nlittle brother");

            // Brother (BrotherFollowsGetsHisThingsAndGoesToBed plays his things).
            d.Player.Item = new BrotherStocking();
            d.InteractWith(living.Stockings);
            d.Player.Item = new BrotherPresent();
            d.InteractWith(living.XmasTree);
            d.Player.Item = new Milk();
            d.InteractWith(living.EndTable);
            d.Player.Item = new Cookies();
            d.InteractWith(living.EndTable);
            Assert.True(RunUntil(d, 40f, () => Brother.Instance.InBed));

            // A sink left on is its own refusal, so it is turned on, refused, then turned off.
            d.InteractWith(sink);
            Assert.True(sink.On);
            Refuses(d, bed, "Oops - I left the\nsink running!");
            d.InteractWith(sink);

            // The first try with all else done starts Peabody's caroling.
            Refuses(d, bed, "Finally!");
            Assert.True(RunUntil(d, 3f, () => d.Says("What's that sound?")));
            Peabody peabody = Peabody.Instance;
            Assert.True(d.Scene.Contains(peabody));
            Assert.NotNull(GameDriver.Field<PixSoundInstance>(peabody, "xmasCarol"));
            Refuses(d, bed, "Not with that\nhorrible Xmas\ncaroling going on!");

            // Five snowballs drive him and his dog off; the carol stops.
            d.StandAt(Santa.Instance);
            // Each of the five rounds checks he is still there before throwing, so fewer hits
            // would fail and the fifth is the one that drives him off.
            for (int hit = 1; hit <= 5; hit++)
            {
                Assert.True(d.Scene.Contains(peabody) && !peabody.RunOff);
                Face(d, false);
                d.Press(Keys.Down);
                Snowball snowball = Assert.IsType<Snowball>(d.Player.Item);
                d.Press(Keys.Down);
                Assert.True(RunUntil(d, 3f, () => !d.Scene.Contains(snowball)));
            }
            Assert.True(d.Says("I warned you!!"));
            Assert.True(d.Awarded("Neighbor"));
            // The carol field is null once the sound stops.
            Assert.Null(GameDriver.Field<PixSoundInstance>(peabody, "xmasCarol"));
            MrPickles dog = peabody.Dog;
            Assert.True(RunUntil(d, 60f, () => !d.Scene.Contains(peabody)));
            // The dog ends left of Peabody's room start.
            Assert.True(dog.X < peabody.Room.StartX);

            // Now she sleeps and the ending plays.
            d.InteractWith(bed);
            Assert.Equal("GirlSleep", bed.Animation.CurrentSequence.Name);
            Assert.True(d.Awarded("GoToBedXmas"));
            Assert.True(RunUntil(d, 15f, () => d.Scene.Objects.OfType<Kitten>().Count(k => k.Room == living && k.Animation.CurrentSequence.Name.StartsWith("Dance")) == 2));
            Assert.Same(living, d.State.CurrentRoom);
            Assert.True(RunUntil(d, 15f, () => d.Scene.Objects.OfType<ScrollingCredits>().Any()));
            Assert.Contains(d.Scene.Objects, o => o is ScreenFade);
            Assert.NotNull(GameDriver.Field<PixSoundInstance>(d.Scene.Objects.OfType<EndingSequence>().Single(), "bellSound"));
            Assert.True(d.State.InCredits);
            // The credits take their time to scroll by.
            d.Run(10f);
            Assert.False(d.State.PopupShowing);
            Assert.True(RunUntil(d, 200f, () => d.State.PopupShowing));
            d.Press(Keys.Enter);
            Assert.IsType<PauseMenuState>(d.Game.CurrentGameState);
        }

        private static void Refuses(GameDriver d, Bed bed, string line)
        {
            d.InteractWith(bed);
            Assert.True(d.Says(line));
            Assert.NotEqual("GirlSleep", bed.Animation.CurrentSequence.Name);
            d.Run(2.5f);
        }

        /// <summary>
        /// One frame with the arrow held and one released turns her without much walking.
        /// </summary>
        private static void Face(GameDriver d, bool left)
        {
            d.Step(left ? Keys.Left : Keys.Right);
            d.Step();
        }
    }
}
