/*
 * Drives the pause menu, the restart after the ending and the trial door locks through GameDriver,
 * reading popup internals by reflection. PopupText gathers each popup's body text, and ClickOk
 * finds the first button of the first popup and clicks its centre. Both depend on the same popup
 * layout: a wrapper around a vertical stack whose first child is the text and whose second is a
 * row of buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AdventureLib;
using Microsoft.Xna.Framework.Input;
using PixelEngine;
using Xunit;

namespace AloneXmas.Tests
{
    public class MenuTests
    {
        // The body text of the popups the current state shows (Popups and TextBlock.Text are internal).
        private static string PopupText(GameDriver driver)
        {
            // Valid only while the current state is a PopupGameState; the cast throws otherwise.
            PopupGameState state = (PopupGameState)driver.Game.CurrentGameState;
            var popups = (IEnumerable<UIElement>)typeof(PopupGameState).GetProperty("Popups", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(state);
            PropertyInfo text = typeof(TextBlock).GetProperty("Text", BindingFlags.NonPublic | BindingFlags.Instance);
            // Joins one line per popup; with no popups the join yields an empty string, which the
            // tests use to check that a popup has closed.
            return string.Join("\n", popups.OfType<UIElementWrapper>()
                .Select(p => ((VerticalStack)p.Child).Children[0]).OfType<TextBlock>().Select(b => (string)text.GetValue(b)));
        }

        [Fact]
        public void EscapeOpensThePauseMenuOnlyInPlayAndContinueResumes()
        {
            GameDriver driver = GameDriver.Launch(false);
            // Launch(false) starts in the intro, where Escape is ignored; after nine seconds
            // Escape pauses.
            driver.Press(Keys.Escape);
            Assert.IsType<InGame>(driver.Game.CurrentGameState);
            driver.Run(9f);
            AlonePlayer player = driver.Player;
            driver.Press(Keys.Escape);
            Assert.IsType<PauseMenuState>(driver.Game.CurrentGameState);
            // The game stands still under the menu.
            float x = player.X;
            driver.Hold(Keys.Right, 0.5f);
            Assert.Equal(x, player.X);
            driver.Press(Keys.Enter);
            Assert.IsType<InGame>(driver.Game.CurrentGameState);
            // Continue resumes the same player in the same room rather than rebuilding the world.
            Assert.Same(player, driver.Player);
            Assert.Same(driver.Room("Bedroom"), player.Room);
            driver.Hold(Keys.Right, 0.5f);
            Assert.True(player.X > x);
            // Escape in the menu continues too.
            driver.Press(Keys.Escape);
            driver.Press(Keys.Escape);
            Assert.IsType<InGame>(driver.Game.CurrentGameState);
            Assert.Same(player, driver.Player);
        }

        [Fact]
        public void MenuEntriesShowHowToPlayAboutAndQuit()
        {
            GameDriver driver = GameDriver.Play();
            driver.Press(Keys.Escape);
            // The presses fix the menu order: the first entry continues, one Down reaches
            // how-to-play, a second reaches About and a third Quit.
            driver.Press(Keys.Down);
            driver.Press(Keys.Enter);
            Assert.Contains("It is so noisy! You need to quiet things down.", PopupText(driver));
            driver.Press(Keys.Enter);
            Assert.Equal("", PopupText(driver));
            driver.Press(Keys.Down);
            driver.Press(Keys.Enter);
            Assert.Equal(AboutDialog.GameNameAndVersion, PopupText(driver));
            driver.Press(Keys.Enter);
            // Closing the About popup returns to the pause menu without asking to exit.
            Assert.IsType<PauseMenuState>(driver.Game.CurrentGameState);
            Assert.False(driver.Game.ExitRequested);
            driver.Press(Keys.Down);
            driver.Press(Keys.Enter);
            Assert.True(driver.Game.ExitRequested);
        }

        [Fact]
        public void StartingAgainAfterTheEndingBuildsANewWorld()
        {
            GameDriver driver = GameDriver.Play();
            AlonePlayer oldPlayer = driver.Player;
            Room oldBedroom = driver.Room("Bedroom");
            driver.State.EndGame();
            // Steps until the ending's popup appears, stopping after 6000 steps so a popup that
            // never comes fails the assertion below instead of hanging.
            for (int i = 0; i < 200 * 30 && !driver.State.PopupShowing; i++)
            {
                driver.Step();
            }
            Assert.Contains("Thanks for playing!", PopupText(driver));
            driver.Press(Keys.Enter);
            Assert.IsType<PauseMenuState>(driver.Game.CurrentGameState);
            // The first menu entry after the ending starts a new game; the checks show the player
            // and rooms are new objects, the new player stands in the new bedroom and is in the
            // scene, and the credits are off.
            driver.Press(Keys.Enter);
            driver.Run(1f);
            Assert.IsType<InGame>(driver.Game.CurrentGameState);
            Assert.False(driver.State.PopupShowing);
            Assert.NotSame(oldPlayer, driver.Player);
            Assert.NotSame(oldBedroom, driver.Room("Bedroom"));
            Assert.Same(driver.Room("Bedroom"), driver.Player.Room);
            Assert.True(driver.Scene.Contains(driver.Player));
            Assert.False(driver.State.InCredits);
        }

        [Fact]
        public void TrialKeepsThreeDoorsShutWithTheUpsellAndPaidOpensThem()
        {
            // Runs the same walk twice, once as a trial and once paid, each with its own fresh
            // driver.
            foreach (bool paid in new[] { false, true })
            {
                GameDriver driver = GameDriver.Play(paid);
                // Each door: where she ends up, the upsell (trial only), and one OK closes it for good.
                Action<string, string, Action> check = (open, shut, close) =>
                {
                    // Paid, she is through the door; in the trial she is still in the room she
                    // came from, with the upsell showing.
                    Assert.Same(driver.Room(paid ? open : shut), driver.Player.Room);
                    Assert.Equal(paid ? "" : "Uh oh - you can't go in there", PopupText(driver));
                    if (!paid)
                    {
                        close();
                        driver.Run(0.5f);
                        Assert.False(driver.State.PopupShowing);
                        Assert.Same(driver.Room(shut), driver.Player.Room);
                    }
                };
                // Matching the exact type Door leaves out its subclasses, so only a plain door in
                // the hallway is picked.
                Door brotherDoor = driver.Scene.Objects.OfType<Door>().First(d => d.GetType() == typeof(Door) && d.Room == driver.Room("Hallway"));
                // Brother's room: a door in the hallway; Space (also Interact) closes the upsell.
                driver.StandAt(brotherDoor);
                driver.Press(Keys.Up);
                check("BedroomBrother", "Hallway", () => driver.Press(Keys.Space));
                // Parents' room: the hallway's right side door; a click on OK closes it.
                driver.StandAt(brotherDoor);
                driver.Hold(Keys.Right, 3f);
                check("BedroomParents", "Hallway", () => ClickOk(driver));
                // Garage: the porch's left side door; Enter closes it.
                driver.StandAt(driver.Find<OutsideWindow>());
                driver.Hold(Keys.Left, 4f);
                check("Garage", "Porch", () => driver.Press(Keys.Enter));
            }
        }

        // Clicks the first button of the popup the game shows, by the mouse.
        private static void ClickOk(GameDriver driver)
        {
            var popups = (IReadOnlyList<UIElement>)typeof(PopupGameState).GetProperty("Popups", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(driver.State);
            // The path through the popup: the wrapper, its vertical stack, that stack's second
            // child as a horizontal row, and the row's first element as the OK button.
            UIElement ok = ((HorizontalStack)((VerticalStack)((UIElementWrapper)popups[0]).Child).Children[1]).Children[0];
            // Clicks the middle of the button's laid-out rectangle; for an X offset of 100 and a
            // width of 60 that is x = 130.
            driver.Click(ok.ContentLayout.Offset.X + ok.ContentLayout.Width / 2, ok.ContentLayout.Offset.Y + ok.ContentLayout.Height / 2);
        }
    }
}
