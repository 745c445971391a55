/*
 * Checks that an EditorPanel draws a partly transparent background and swallows clicks over it,
 * whether or not they hit its child, while clicks outside reach an element beneath. TouchCounter
 * counts and claims every touch it gets.
 */
using Microsoft.Xna.Framework.Input;
using PixelEngine;
using Xunit;

namespace AloneXmas.Tests
{
    public class EditorPanelTests
    {
        private class TouchCounter : UIElement
        {
            public int Touches;

            public override bool HandleTouch(PixTouch touch)
            {
                Touches++;
                return true;
            }
        }

        private static void Click(PixGame game, int x, int y)
        {
            // A press update then a release update make one click.
            foreach (ButtonState button in new[] { ButtonState.Pressed, ButtonState.Released })
            {
                PixGame.InputManager.SetState(new KeyboardState(), new MouseState(x, y, 0, button,
                    ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
                game.Update(1 / 60f);
            }
        }

        [Fact]
        public void PanelIsTranslucentAndAbsorbsInputOverIt()
        {
            PixGame game = new PixGame(1280, 720);
            PopupGameState state = new PopupGameState();
            game.AddGameState("Editor", state);
            game.SetGameState("Editor");
            TouchCounter below = new TouchCounter();
            EditorPanel panel = new EditorPanel { Width = 200, Height = 200 };
            panel.Child = new TouchButton("PanelButton") { Width = 50, Height = 50 };
            // The counter is added first and the panel after it; the 200 by 200 panel covers (150,
            // 150) and (20, 20).
            state.UIElements.Add(below);
            state.UIElements.Add(panel);

            Assert.InRange(panel.BackgroundColor.A, 1, 254);

            Click(game, 150, 150);
            Assert.Equal(0, below.Touches);
            Click(game, 20, 20);
            Assert.True(PixGame.InputManager.WasClicked("PanelButton"));
            Assert.Equal(0, below.Touches);
            Click(game, 400, 400);
            // One click outside counts two touches, since both the press and the release reach the
            // counter.
            Assert.Equal(2, below.Touches);
        }
    }
}
