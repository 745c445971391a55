/*
 * Plays short item scenes through the GameDriver and checks where each item ends up: in the
 * player's hand, in a container or on the floor. Each test starts from a fresh Play() world and
 * acts only by interactions and key presses. In<T> finds a room object by its type and room, and
 * PuzzleTests uses it too.
 */
using System.Linq;
using AdventureLib;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AloneXmas.Tests
{
    public class ItemTests
    {
        /// <summary>
        /// Returns the first T in the scene whose Room is the named room; First throws when nothing
        /// matches, so a wrong type or room name fails the test at once.
        /// </summary>
        internal static T In<T>(GameDriver d, string room) where T : RoomObject
        {
            return d.Scene.Objects.OfType<T>().First(o => o.Room == d.Room(room));
        }

        [Fact]
        public void TakeDropAndPutBackOneItemAtATime()
        {
            GameDriver d = GameDriver.Play();
            Cupboard cupboard = In<Cupboard>(d, "DiningRoom");
            MixingBowl bowl = Assert.IsType<MixingBowl>(cupboard.Item);
            d.InteractWith(cupboard);
            Assert.Same(bowl, d.Player.Item);
            Assert.Null(cupboard.Item);
            // With the bowl in hand she is offered two actions, one per line, and this pins their
            // exact wording and order.
            Assert.Equal("Put Mixing Bowl in cupboard\nDrop Mixing Bowl", d.ActionText);

            // Dropped, it falls to the floor and is taken from there.
            d.Press(Keys.Down);
            // The one second of running lets the dropped bowl fall until its bottom edge rests on
            // the room's FloorMid.
            d.Run(1f);
            Assert.Null(d.Player.Item);
            Assert.Equal(d.Room("DiningRoom").FloorMid, bowl.Y + bowl.Height);
            d.InteractWith(bowl);
            Assert.Same(bowl, d.Player.Item);

            // With the bowl in hand the wire cutters stay on the shelf.
            Shelves shelves = In<Shelves>(d, "Garage");
            d.InteractWith(shelves);
            Assert.Same(bowl, d.Player.Item);
            Assert.IsType<WireCutters>(shelves.Item);

            d.InteractWith(cupboard);
            Assert.Same(bowl, cupboard.Item);
            Assert.Null(d.Player.Item);
        }

        [Fact]
        public void ContainersRefuseWhatTheyDoNotTake()
        {
            GameDriver d = GameDriver.Play();
            NeighborTree tree = In<NeighborTree>(d, "FrontYard");
            d.InteractWith(tree);
            Assert.True(d.Says("I don't want to\nelectrocute myself!"));
            Assert.IsType<XmasLight>(tree.Item);
            Assert.Null(d.Player.Item);

            // The fridge opens, gives its milk and, emptied, closes on the next use.
            Oven oven = In<Oven>(d, "Kitchen");
            Fridge fridge = In<Fridge>(d, "Kitchen");
            d.InteractWith(fridge);
            Assert.Equal("Open", fridge.Animation.CurrentSequence.Name);
            d.Press(Keys.Up);
            d.Press(Keys.Up);
            Assert.False(fridge.Open);
            Assert.Equal("Closed", fridge.Animation.CurrentSequence.Name);
            d.InteractWith(oven);
            Assert.True(oven.Open);
            d.Press(Keys.Up);
            // Up at the open oven offers the milk, which it refuses, so the milk stays in her
            // hand; Down then drops it to free her hands for the bowl.
            Assert.True(d.Says("Why would I want\nto bake that?"));
            Assert.IsType<Milk>(d.Player.Item);
            d.Press(Keys.Down);

            d.InteractWith(In<Cupboard>(d, "DiningRoom"));
            // The oven takes only dough, so a plain bowl is refused and the oven stays empty.
            d.InteractWith(oven);
            Assert.True(d.Says("I don't think\nthe cookie dough\nis ready."));
            Assert.Null(oven.Item);

            d.InteractWith(((LivingRoom)d.Room("LivingRoom")).EndTable);
            Assert.True(d.Says("I don't think Santa\nwould want that!"));
            Assert.IsType<MixingBowl>(d.Player.Item);
        }
    }
}
