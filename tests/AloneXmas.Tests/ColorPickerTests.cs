/*
 * Tests the ColorPicker popup by driving a bare PixGame through its input manager: each helper
 * sets a keyboard and mouse state and runs one Update of 1/60 s, so a click is a press update
 * followed by a release update. The constructor builds a fresh game around a PopupGameState for
 * each test. Show opens a picker whose FinishAction stores the result in chosen, which the tests
 * read after pressing a button. RightSection and Button reach into the picker's child tree by
 * fixed indices, so a change in its layout order breaks them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PixelEngine;
using Xunit;

namespace AloneXmas.Tests
{
    public class ColorPickerTests
    {
        private const float Frame = 1 / 60f;
        private PixGame game;
        private PopupGameState state = new PopupGameState();
        /// <summary>
        /// Stays null until a FinishAction runs; the cancel check relies on that.
        /// </summary>
        private PixColor? chosen;

        public ColorPickerTests()
        {
            game = new PixGame(1280, 720);
            game.DefaultFont = game.GetFont("04b25-3");
            game.AddGameState("Popup", state);
            game.SetGameState("Popup");
        }

        private ColorPicker Show()
        {
            ColorPicker picker = new ColorPicker(200) { FinishAction = c => chosen = c };
            state.ShowPopup(picker);
            // One update after showing, before the tests read any ContentLayout position.
            game.Update(Frame);
            return picker;
        }

        private void Mouse(Vector2 at, bool down, params Keys[] keys)
        {
            // Only the given keys and the left button are set; the other buttons stay released and
            // the scroll value is 0.
            PixGame.InputManager.SetState(new KeyboardState(keys),
                new MouseState((int)at.X, (int)at.Y, 0, down ? ButtonState.Pressed : ButtonState.Released,
                    ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
            game.Update(Frame);
        }

        private void Click(Vector2 at)
        {
            Mouse(at, true);
            Mouse(at, false);
        }

        private void Click(UIElement element)
        {
            // Clicks the centre of the element's content rectangle.
            Click(element.ContentLayout.Offset + new Vector2(element.ContentLayout.Width, element.ContentLayout.Height) / 2);
        }

        private void Key(Keys key)
        {
            // One update with the key down and one with none, which the input manager sees as a
            // press and release.
            Mouse(Vector2.Zero, false, key);
            Mouse(Vector2.Zero, false);
        }

        private static VerticalStack RightSection(ColorPicker picker)
        {
            // The first child is a horizontal stack whose third child holds the RGB editors and,
            // as fourth child, the text entry button.
            return (VerticalStack)((HorizontalStack)picker.Children[0]).Children[2];
        }

        private static UIElement Button(ColorPicker picker, int index)
        {
            // The picker's third child holds the buttons in its second child; index 0 confirms
            // (sets chosen and closes), index 1 cancels.
            return ((HorizontalStack)((HorizontalStack)picker.Children[2]).Children[1]).Children[index];
        }

        private static void AssertColor(int r, int g, int b, PixColor? color)
        {
            Assert.NotNull(color);
            // Each channel may be off by 3 for rounding when the colour comes from hue, saturation
            // and brightness.
            Assert.InRange(color.Value.R, r - 3, r + 3);
            Assert.InRange(color.Value.G, g - 3, g + 3);
            Assert.InRange(color.Value.B, b - 3, b + 3);
        }

        [Fact]
        public void DraggingTheSquareAndTheHueStripSetsTheColour()
        {
            ColorPicker picker = Show();
            // The square sits inside a border and a padding of one UI unit each.
            Vector2 square = picker.ContentLayout.Offset + new Vector2(2 * PixUI.DefaultScale);
            // Pressing at x 199 then dragging to x 150 at height 100 gives brightness 150/200 =
            // 0.75 and saturation 100/200 = 0.5.
            Mouse(square + new Vector2(199, 100), true);
            // Dragging left lowers the brightness; half way down is saturation 0.5.
            Mouse(square + new Vector2(150, 100), true);
            Mouse(square + new Vector2(150, 100), false);
            // The hue strip (20 px wide) follows the square, its border and the stack spacing.
            Click(square + new Vector2(200 + 8 * PixUI.DefaultScale + 10, 50));

            Click(Button(picker, 0));

            // Hue 270, saturation 0.5, brightness 0.75.
            AssertColor(143, 96, 191, chosen);
            Assert.False(state.PopupShowing);
        }

        [Fact]
        public void RgbEditorsStepTheColourWithinRange()
        {
            ColorPicker picker = Show();
            UIElement red = RightSection(picker).Children[0];
            UIElement green = RightSection(picker).Children[1];
            // Two pixels in from each editor's right edge, where its ">" sits.
            Vector2 greenRight = green.ContentLayout.Offset + new Vector2(green.ContentLayout.Width - 2, 4);
            Vector2 redRight = red.ContentLayout.Offset + new Vector2(red.ContentLayout.Width - 2, 4);
            // The "<" sits left of the widest value, "255", and the ">".
            Vector2 greenLeft = greenRight - new Vector2(game.DefaultFont.MeasureString("<255", PixUI.DefaultScale).X + PixUI.DefaultScale * 6, 0);

            // Two increments take red 254 to 255 and then hold it at 255; two decrements take
            // green 1 to 0 and hold it there; blue stays 0.
            picker.SetColor(new PixColor(254, 1, 0));
            Click(redRight);
            Click(redRight);
            Click(greenLeft);
            Click(greenLeft);
            Click(Button(picker, 0));

            Assert.Equal((255, 0, 0), (chosen.Value.R, chosen.Value.G, chosen.Value.B));
        }

        /// <summary>
        /// The fourth editor entry opens text input; a hint popup comes first unless its "don't
        /// show again" key is saved, and Enter dismisses it. Characters map to OemMinus, D0 to D9,
        /// or A to Z after upper-casing.
        /// </summary>
        private void EnterRgb(string text)
        {
            ColorPicker picker = Show();
            Click(RightSection(picker).Children[3]);
            if (!PixSaveState.HasKey("DontShowEnterRGBPopupAgain"))
            {
                // The hint's Continue runs on the release of Enter and opens the text entry.
                Key(Keys.Enter);
            }
            foreach (char c in text)
            {
                Key(c == '-' ? Keys.OemMinus : char.IsDigit(c) ? Keys.D0 + (c - '0') : Keys.A + (char.ToUpper(c) - 'A'));
            }
            Key(Keys.Enter);
            // Still showing means the entered text came back to the picker instead of closing it.
            Assert.True(state.PopupShowing);
            Click(Button(picker, 0));
        }

        [Fact]
        public void EnterRgbValuesAcceptsDashedAndHexTextAndCancelCloses()
        {
            // Dashed decimal and six-digit hex in either case are accepted; "1a2b3c" is 26, 43,
            // 60, and the 300 in "300-20-30" is clamped to 255.
            EnterRgb("255-0-0");
            AssertColor(255, 0, 0, chosen);
            EnterRgb("00FF00");
            AssertColor(0, 255, 0, chosen);
            EnterRgb("1a2b3c");
            AssertColor(26, 43, 60, chosen);
            EnterRgb("300-20-30");
            AssertColor(255, 20, 30, chosen);

            // Cleared so a value left from the runs above can't hide a cancel that sets one.
            chosen = null;
            ColorPicker picker = Show();
            Click(Button(picker, 1));
            Assert.Null(chosen);
            Assert.False(state.PopupShowing);
        }
    }
}
