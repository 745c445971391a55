/*
 * Keeps a list of modal popups for a game state. ShowPopup centres an element and adds it on top,
 * ClosePopup removes the newest or a given one, and both ask the user interface for a new layout.
 * A close sets a flag that the next Update turns into PopupJustClosed for that one update.
 */
using System.Collections.Generic;

namespace PixelEngine
{
    /// <summary>
    /// A game state that can show modal popups, centred, above its UIElements.
    /// </summary>
    public class PopupGameState : PixGameState
    {
        private List<UIElement> popups = new List<UIElement>();
        private bool popupClosed;

        public bool PopupShowing
        {
            get { return popups.Count > 0; }
        }

        internal IReadOnlyList<UIElement> Popups
        {
            get { return popups; }
        }

        /// <summary>
        /// True for the update after a popup closed: the key or click that closed it must not also act.
        /// </summary>
        protected bool PopupJustClosed { get; private set; }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            // The close flag is copied and then cleared, so PopupJustClosed stays true for a
            // single update only.
            PopupJustClosed = popupClosed;
            popupClosed = false;
        }

        public void ShowPopup(string text, DialogInput[] inputs)
        {
            // The text becomes the dialog body, and each input is added as a button in array
            // order.
            InputDialog dialog = new InputDialog(null, new TextBlock(text));
            foreach (DialogInput input in inputs)
            {
                dialog.AddInput(input);
            }
            ShowPopup(dialog);
        }

        public void ShowPopup(UIElement element)
        {
            element.HorizontalAlignment = EHorizontalAlignment.Center;
            element.VerticalAlignment = EVerticalAlignment.Center;
            popups.Add(element);
            PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
        }

        public void ClosePopup()
        {
            // With no popup open, this does nothing.
            if (popups.Count > 0)
            {
                // The last one added is closed first, so stacked popups close from the top down.
                ClosePopup(popups[popups.Count - 1]);
            }
        }

        internal void ClosePopup(UIElement element)
        {
            popups.Remove(element);
            popupClosed = true;
            PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
        }
    }
}
