using System.Text;

namespace PixelEngine
{
    /// <summary>
    /// A line or block of text; its size is measured from the font. DrawAbsolute keeps it in
    /// screen space.
    /// </summary>
    public class PixText : PixEntity
    {
        private StringBuilder text = new StringBuilder();
        private PixFont font;

        public string Text
        {
            get { return text.ToString(); }
            set { text.Clear().Append(value); }
        }

        public PixFont Font
        {
            get { return font ?? PixGame.Instance.DefaultFont; }
            set { font = value; }
        }

        public bool DrawAbsolute { get; set; }

        /// <summary>
        /// Glyph cells are drawn at three eighths of the pixel scale (8 gives 3 screen pixels per
        /// font pixel).
        /// </summary>
        private float TextScale { get { return Scale * PixGame.PixelScale * 3 / 8f; } }

        public override float Width
        {
            get { return Font != null ? Font.MeasureString(Text, TextScale).X : 0; }
        }

        public override float Height
        {
            get { return Font != null ? Font.MeasureString(Text, TextScale).Y : 0; }
        }

        public void Clear()
        {
            text.Clear();
        }

        public void Append(string value)
        {
            text.Append(value);
        }

        public void Append(char value)
        {
            text.Append(value);
        }

        public override void Draw()
        {
            if (!Visible || text.Length == 0)
            {
                return;
            }
            PixGraphicsContext context = DrawAbsolute ? PixGame.Instance.UIGraphicsContext : graphicsContext;
            context.DrawText(Font, Text, X, Y, Depth, Color, TextScale);
        }
    }
}
