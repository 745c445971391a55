/*
 * A text button with dialog padding of four and two DefaultScale units, and a white frame drawn
 * over its text that fades with the button's Alpha.
 */
namespace PixelEngine
{
    /// <summary>
    /// A framed text button for dialogs.
    /// </summary>
    public class DialogButton : TextTouchButton
    {
        public DialogButton(string name, string text)
            : base(name, text)
        {
            HorizontalPadding = PixUI.DefaultScale * 4;
            VerticalPadding = PixUI.DefaultScale * 2;
        }

        protected override void DrawContents()
        {
            base.DrawContents();
            PixUI.DrawFrame(Layout, PixUI.DefaultScale, PixColor.White * Alpha);
        }
    }
}
