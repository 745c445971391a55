/*
 * Builds a dialog from a body stacked above a centred row of buttons, with one DialogButton per
 * added input under its ButtonName. On input, the inputs are checked in the order they were added
 * and only the first that fires is handled: the dialog first closes itself on the current popup
 * state if asked to, then that input's Action runs. Drawing puts the stretched background image
 * and a white frame under the stack.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace PixelEngine
{
    /// <summary>
    /// A framed box with a body above a row of buttons, one per DialogInput. A button runs when it
    /// is clicked or its action is pressed; Enter also runs the first one.
    /// </summary>
    public class InputDialog : UIElementWrapper
    {
        private PixImage ninePatchImage;
        private HorizontalStack buttons = new HorizontalStack();
        /// <summary>
        /// Kept parallel to buttons.Children by AddInput, so index 0 here is the leftmost button
        /// and the one Enter triggers.
        /// </summary>
        private List<DialogInput> inputs = new List<DialogInput>();

        public InputDialog(PixImage ninePatchImage, UIElement body)
        {
            this.ninePatchImage = ninePatchImage;
            BackgroundColor = new PixColor(0.1f, 0.1f, 0.2f, 1f);
            HorizontalPadding = VerticalPadding = PixUI.DefaultScale * 6;
            buttons.ChildSpacing = PixUI.DefaultScale * 4;
            buttons.HorizontalAlignment = EHorizontalAlignment.Center;
            buttons.VerticalPadding = PixUI.DefaultScale * 2;
            body.HorizontalAlignment = EHorizontalAlignment.Center;
            VerticalStack stack = new VerticalStack();
            stack.Children.Add(body);
            stack.Children.Add(buttons);
            Child = stack;
        }

        public void AddInput(DialogInput input)
        {
            inputs.Add(input);
            buttons.Children.Add(new DialogButton(input.ButtonName, input.Text));
        }

        public override void HandleInput(PixInputManager inputManager)
        {
            base.HandleInput(inputManager);
            for (int i = 0; i < inputs.Count; i++)
            {
                DialogInput input = inputs[i];
                // WaitForRelease makes Enter fire on the frame the key comes up instead of the
                // frame it goes down.
                bool enter = i == 0 && (input.WaitForRelease ? inputManager.WasKeyReleased(Keys.Enter) : inputManager.WasKeyPressed(Keys.Enter));
                if (enter || inputManager.WasClicked(input.ButtonName))
                {
                    // Closed before the action runs, so an action that opens a popup keeps it.
                    PopupGameState popupState = PixGame.Instance.CurrentGameState as PopupGameState;
                    if (input.CloseOnInput && popupState != null)
                    {
                        popupState.ClosePopup(this);
                    }
                    if (input.Action != null)
                    {
                        input.Action();
                    }
                    // Returning here means one frame of input triggers at most one button.
                    return;
                }
            }
        }

        protected override void DrawContents()
        {
            if (ninePatchImage != null)
            {
                // The source is the whole image, scaled to the full layout rectangle.
                Rectangle source = new Rectangle(0, 0, ninePatchImage.Width, ninePatchImage.Height);
                Rectangle dest = new Rectangle((int)Layout.Offset.X, (int)Layout.Offset.Y, (int)Layout.Width, (int)Layout.Height);
                PixGame.Instance.UIGraphicsContext.DrawImage(ninePatchImage, PixUI.Depth, ref source, ref dest, PixColor.White * Alpha);
            }
            PixUI.DrawFrame(Layout, PixUI.DefaultScale, PixColor.White * Alpha);
            base.DrawContents();
        }
    }
}
