/*
 * Plays the brother's storyline end to end through GameDriver, stepping the real game frame by
 * frame and checking rooms, speech and behaviour flags. Each test starts a fresh game with Play
 * and reads the shared Brother.Instance, so every assertion depends on the state built up by the
 * steps before it in the same test. RunUntil polls a condition between frames under a time limit
 * and is also imported by EndingTests. SaysOverHim finds any non-empty text whose span covers his
 * centre. IsActive reads a behaviour's non-public Active flag by reflection.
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
    public class BrotherTests
    {
        [Fact]
        public void BrotherFollowsGetsHisThingsAndGoesToBed()
        {
            GameDriver d = GameDriver.Play();
            Brother brother = Brother.Instance;
            Kitchen kitchen = (Kitchen)d.Room("Kitchen");
            LivingRoom living = (LivingRoom)d.Room("LivingRoom");

            // First kitchen entry: he comes over and chats.
            d.StandAt(kitchen.Sink);
            // The chat is recognised by where the text sits, over his midpoint, not by its
            // wording, so any line he says passes.
            Assert.True(RunUntil(d, 20f, () => brother.Room == kitchen && SaysOverHim(d, brother)));

            // A tickle sends him wandering: he carries a dropped item elsewhere in the room, not the ladder.
            Ladder ladder = d.Find<Ladder>();
            // The ladder and then a new wrench are each put in hand and Down is pressed, so two
            // items lie in the room before the tickle.
            d.Player.Item = ladder.Pickup(d.Player, false);
            d.Press(Keys.Down);
            Wrench wrench = new Wrench();
            d.Player.Item = wrench;
            d.Press(Keys.Down);
            // One second lets both drops settle before their X positions are taken as the
            // baseline.
            d.Run(1f);
            float ladderX = ladder.X, wrenchX = wrench.X;
            d.InteractWith(brother);
            Assert.True(d.Says("Hee hee!"));
            Assert.True(IsActive(brother, "Wander"));
            Assert.True(RunUntil(d, 20f, () => !IsActive(brother, "Wander")));
            // After wandering, the wrench must have moved, lie fully inside the room (StartX up to
            // EndX minus its width), rest its bottom on FloorMid and still be in the scene, while
            // the ladder keeps its X.
            Assert.NotEqual(wrenchX, wrench.X);
            Assert.InRange(wrench.X, kitchen.StartX, kitchen.EndX - wrench.Width);
            Assert.Equal(kitchen.FloorMid, wrench.Y + wrench.Height);
            Assert.True(d.Scene.Contains(wrench));
            Assert.Equal(ladderX, ladder.X);

            // His stocking from the dryer; he follows into the laundry room.
            ClothesDryer dryer = d.Find<ClothesDryer>();
            d.InteractWith(dryer);
            d.Press(Keys.Up);
            Assert.IsType<BrotherStocking>(d.Player.Item);
            // Up to 40 s of frames (1200 steps at 1/30 s) for him to reach the dryer's room.
            Assert.True(RunUntil(d, 40f, () => brother.Room == dryer.Room));
            d.InteractWith(living.Stockings);
            Assert.True(living.Stockings.HasBrother);
            Assert.True(d.Awarded("Stocking"));
            Assert.True(RunUntil(d, 10f, () => d.Says("You found my Stocking!")));

            // The tape from the car trunk lets Mom finish; she drops the present and goes to bed.
            CarTrunk trunk = d.Find<CarTrunk>();
            d.InteractWith(trunk);
            d.Press(Keys.Up);
            Assert.IsType<Tape>(d.Player.Item);
            Mom mom = d.Find<Mom>();
            BedParents parentsBed = d.Find<BedParents>();
            // Handing Mom the tape empties the hand; her going to bed shows as the parents' bed
            // switching to "MomInBed" and her leaving the scene.
            d.InteractWith(mom);
            Assert.True(d.Says("Thanks, Dear."));
            Assert.Null(d.Player.Item);
            Assert.True(RunUntil(d, 8f, () => parentsBed.Animation.CurrentSequence.Name == "MomInBed"));
            Assert.False(d.Scene.Contains(mom));
            BrotherPresent present = d.Find<BrotherPresent>();
            d.InteractWith(present);
            Assert.Same(present, d.Player.Item);
            d.InteractWith(living.XmasTree);
            Assert.True(living.XmasTree.XmasPresents.HasBrother);
            Assert.True(d.Awarded("XmasPresent"));
            Assert.True(RunUntil(d, 10f, () => d.Says("Yay, another Present!")));
            // Stocking and present alone leave ReadyForBed false; only milk and cookies on the end
            // table complete his list.
            Assert.False(brother.ReadyForBed);

            // Milk and cookies (CookiesAndMilkAreLeftForSanta plays them) complete his list: now he goes to bed.
            d.Player.Item = new Milk();
            d.InteractWith(living.EndTable);
            d.Player.Item = new Cookies();
            d.InteractWith(living.EndTable);
            Assert.True(RunUntil(d, 10f, () => d.Says("I'm going to bed!")));
            Assert.True(brother.ReadyForBed);
            BrotherBed bed = d.Find<BrotherBed>();
            // Once in bed his bed plays "BrotherInBed" and he himself is removed from the scene.
            Assert.True(RunUntil(d, 20f, () => brother.InBed));
            Assert.Equal("BrotherInBed", bed.Animation.CurrentSequence.Name);
            Assert.False(d.Scene.Contains(brother));
        }

        [Fact]
        public void BrotherStaysInHisRoomUntilHisSisterComesIn()
        {
            GameDriver d = GameDriver.Play();
            Brother brother = Brother.Instance;
            Room hisRoom = d.Room("BedroomBrother");
            KittyBed kittyBed = d.Find<KittyBed>();
            // With the sister away in the kitty bed's room for 10 s he stays in his own room; only
            // her visit to his bed starts his following.
            d.StandAt(kittyBed);
            d.Run(10f);
            Assert.Same(hisRoom, brother.Room);

            // Her first visit to his room activates him; he follows her out.
            d.StandAt(d.Find<BrotherBed>());
            d.StandAt(kittyBed);
            Assert.True(RunUntil(d, 40f, () => brother.Room == kittyBed.Room));
        }

        /// <summary>
        /// Steps frames of GameDriver.Frame until done holds or the time runs out. The condition is
        /// checked before each step and once more at the end, so a condition already true returns
        /// true with no step taken, and 20 s allows about 600 steps at most.
        /// </summary>
        internal static bool RunUntil(GameDriver d, float seconds, Func<bool> done)
        {
            for (float t = 0; t < seconds && !done(); t += GameDriver.Frame)
            {
                d.Step();
            }
            return done();
        }

        private static bool SaysOverHim(GameDriver d, Brother brother)
        {
            // Text must be non-empty and its span strictly contain his MidX; an empty PixText left
            // in the scene is ignored.
            return d.Scene.Objects.OfType<PixText>().Any(t => t.Text != "" && t.X < brother.MidX && t.X + t.Width > brother.MidX);
        }

        private static bool IsActive(BehavingActor actor, string behavior)
        {
            // Active is a non-public instance property of ActorBehavior; if it is renamed
            // GetProperty returns null and the next line throws.
            PropertyInfo active = typeof(ActorBehavior).GetProperty("Active", BindingFlags.Instance | BindingFlags.NonPublic);
            return (bool)active.GetValue(actor.GetBehavior(behavior));
        }
    }
}
