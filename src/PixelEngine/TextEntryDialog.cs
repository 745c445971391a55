/*
 * The public constructor builds a vertical stack and passes it on, so the base dialog and this
 * class share one body. That body then gets the title, an optional description and the entry line.
 * Each HandleInput call edits the text from keys newly pressed this frame, refreshes the entry
 * line, then lets the base dialog handle its OK and Cancel inputs. The finish callback receives
 * the typed text, or null.
 */
using System;
using Microsoft.Xna.Framework.Input;

namespace PixelEngine
{
    /// <summary>
    /// Popup text entry for PixGame.GetKeyboardInput: letters, digits and '-' are typed,
    /// Backspace deletes, Enter (or OK) accepts and Escape (or Cancel) gives null. The first
    /// typed character replaces the default text.
    /// </summary>
    internal class TextEntryDialog : InputDialog
    {
        private TextBlock textBlock;
        private Action<string> finish;
        private string text;
        /// <summary>
        /// True until the first edit, so the first typed character replaces the default text
        /// instead of being appended to it.
        /// </summary>
        private bool replaceDefault = true;

        public TextEntryDialog(string title, string description, string defaultText, Action<string> finish)
            : this(new VerticalStack(), title, description, defaultText ?? "", finish)
        {
        }

        private TextEntryDialog(VerticalStack body, string title, string description, string defaultText, Action<string> finish)
            : base(null, body)
        {
            this.finish = finish;
            text = defaultText;
            body.Children.Add(new TextBlock(title));
            if (!string.IsNullOrEmpty(description))
            {
                body.Children.Add(new TextBlock(description));
            }
            // The trailing underscore stands for the cursor and is never part of the text.
            textBlock = new TextBlock(text + "_") { VerticalPadding = PixUI.DefaultScale * 2 };
            body.Children.Add(textBlock);
            // The lambda reads the text field when the button fires, so OK passes the text as
            // typed by that moment.
            AddInput(new DialogInput { Text = "OK", ButtonName = "TextEntryOK", Action = () => finish(text) });
            AddInput(new DialogInput { Text = "Cancel", ButtonName = "TextEntryCancel", Action = () => finish(null) });
        }

        public override void HandleInput(PixInputManager inputManager)
        {
            if (inputManager.WasKeyPressed(Keys.Escape))
            {
                // Escape closes this dialog itself when the current state holds popups. It then
                // reports null and skips the base handling.
                PopupGameState popupState = PixGame.Instance.CurrentGameState as PopupGameState;
                if (popupState != null)
                {
                    popupState.ClosePopup(this);
                }
                finish(null);
                return;
            }
            bool shift = inputManager.CurrentKeyboard.IsKeyDown(Keys.LeftShift) || inputManager.CurrentKeyboard.IsKeyDown(Keys.RightShift);
            foreach (Keys key in inputManager.CurrentKeyboard.GetPressedKeys())
            {
                // Keys already held in the previous frame are skipped, so holding a key types it
                // only once.
                if (!inputManager.PreviousKeyboard.IsKeyUp(key))
                {
                    continue;
                }
                char c = ToChar(key, shift);
                // Backspace on empty text falls through to the character branch, gets no character
                // and is ignored.
                if (key == Keys.Back && text.Length > 0)
                {
                    text = text.Substring(0, text.Length - 1);
                }
                else if (c != '\0')
                {
                    text = (replaceDefault ? "" : text) + c;
                }
                else
                {
                    continue;
                }
                // Backspace also counts as the first edit: with the default "abc" it leaves "ab",
                // and further typing appends.
                replaceDefault = false;
                textBlock.Text = text + "_";
            }
            base.HandleInput(inputManager);
        }

        /// <summary>
        /// Letters follow Shift for their case, digits from the top row and the keypad ignore
        /// Shift, and both minus keys give '-'. Any other key maps to the null character, which
        /// HandleInput treats as no character. For example, Keys.C with Shift gives 'A' + 2, which
        /// is 'C'.
        /// </summary>
        private static char ToChar(Keys key, bool shift)
        {
            if (key >= Keys.A && key <= Keys.Z)
            {
                return (char)((shift ? 'A' : 'a') + (key - Keys.A));
            }
            if (key >= Keys.D0 && key <= Keys.D9)
            {
                return (char)('0' + (key - Keys.D0));
            }
            if (key >= Keys.NumPad0 && key <= Keys.NumPad9)
            {
                return (char)('0' + (key - Keys.NumPad0));
            }
            return key == Keys.OemMinus || key == Keys.Subtract ? '-' : '\0';
        }
    }
}
