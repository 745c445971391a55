using System.Collections.Generic;

namespace PixelEngine
{
    /// <summary>
    /// A game state that can show modal popups, centred, above its UIElements.
    /// </summary>
    public class PopupGameState : PixGameState
    {
        private List<UIElement> popups = new List<UIElement>();

        public bool PopupShowing
        {
            get { return popups.Count > 0; }
        }

        internal IReadOnlyList<UIElement> Popups
        {
            get { return popups; }
        }

        public void ShowPopup(string text, DialogInput[] inputs)
        {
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
            if (popups.Count > 0)
            {
                ClosePopup(popups[popups.Count - 1]);
            }
        }

        internal void ClosePopup(UIElement element)
        {
            popups.Remove(element);
            PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
        }
    }
}
