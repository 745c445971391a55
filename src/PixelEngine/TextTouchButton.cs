/*
 * A touch button that sizes itself to its text and draws that text centred in its content area.
 */
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// A touch button showing a line of text, highlighted while pressed.
    /// </summary>
    public class TextTouchButton : TouchButton
    {
        private string text;

        public TextTouchButton(string name, string text)
            : base(name)
        {
            this.text = text;
        }

        internal override Vector2 MeasureContent()
        {
            return PixUI.MeasureText(text);
        }

        protected override void DrawContents()
        {
            if (Pressed)
            {
                // While pressed, a translucent grey covers the whole layout, padding included.
                PixUI.DrawRect(Layout, new PixColor(0.3f, 0.3f, 0.3f, 0.3f));
            }
            Vector2 size = PixUI.MeasureText(text);
            // Centring example: with content width 100 and text width 40, the text starts 30 in.
            PixUI.DrawText(text, contentLayout.Offset.X + (contentLayout.Width - size.X) / 2,
                contentLayout.Offset.Y + (contentLayout.Height - size.Y) / 2, PixColor.White * Alpha);
        }
    }
}
