/*
 * A UI element whose content size is its measured text. It draws that text in white, scaled by
 * Alpha, at its content origin.
 */
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// Text in the default font at the default UI scale.
    /// </summary>
    public class TextBlock : UIElement
    {
        private string text;

        public TextBlock(string text)
        {
            this.text = text;
        }

        internal string Text
        {
            get { return text; }
            set
            {
                text = value;
                // New text can have a new size, so this makes the next PixUserInterface.Update lay
                // everything out again.
                PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
            }
        }

        internal override Vector2 MeasureContent()
        {
            return PixUI.MeasureText(text);
        }

        protected override void DrawContents()
        {
            PixUI.DrawText(text, contentLayout.Offset.X, contentLayout.Offset.Y, PixColor.White * Alpha);
        }
    }
}
