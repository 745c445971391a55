using System;

namespace PixelEngine
{
    public partial class PixGame
    {
        /// <summary>
        /// Shows a text entry popup on the current PopupGameState; the callback gets the text,
        /// or null when cancelled.
        /// </summary>
        public void GetKeyboardInput(string title, string description, string defaultText, Action<string, object> callback, object userData)
        {
            PopupGameState popupState = (PopupGameState)CurrentGameState;
            popupState.ShowPopup(new TextEntryDialog(title, description, defaultText, text => callback(text, userData)));
        }
    }
}
