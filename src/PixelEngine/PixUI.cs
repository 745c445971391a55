/*
 * Shared drawing helpers for UI elements. Text and rectangles all go to the game's UI graphics
 * context at one fixed depth, and text uses the game's default font at the default UI scale.
 * Layout areas arrive as floats and are truncated to whole pixels before drawing.
 */
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    public static class PixUI
    {
        /// <summary>
        /// Half the game's pixel scale, so with a PixelScale of 4 UI text is drawn at scale 2.
        /// </summary>
        public static float DefaultScale
        {
            get { return PixGame.PixelScale / 2f; }
        }

        /// <summary>
        /// Every helper here, and the popup dimming in PixUserInterface, draws at this one depth.
        /// </summary>
        internal const float Depth = 0.5f;

        internal static PixFont Font
        {
            get { return PixGame.Instance.DefaultFont; }
        }

        internal static Vector2 MeasureText(string text)
        {
            return Font.MeasureString(text, DefaultScale);
        }

        internal static void DrawText(string text, float x, float y, PixColor color)
        {
            PixGame.Instance.UIGraphicsContext.DrawText(Font, text, x, y, Depth, color, DefaultScale);
        }

        internal static void DrawRect(UILayout area, PixColor color)
        {
            Rectangle rect = new Rectangle((int)area.Offset.X, (int)area.Offset.Y, (int)area.Width, (int)area.Height);
            PixGame.Instance.UIGraphicsContext.DrawRectangle(rect, color, Depth);
        }

        /// <summary>
        /// Draws four bars of the given thickness inside the area, along the top, bottom, left and
        /// right edges, and the corner squares are covered twice. For a 10×6 area at (0,0) with
        /// thickness 1, the bottom bar lies at y 5 and the right bar at x 9.
        /// </summary>
        internal static void DrawFrame(UILayout area, float thickness, PixColor color)
        {
            int x = (int)area.Offset.X, y = (int)area.Offset.Y, w = (int)area.Width, h = (int)area.Height, t = (int)thickness;
            PixGraphicsContext context = PixGame.Instance.UIGraphicsContext;
            context.DrawRectangle(new Rectangle(x, y, w, t), color, Depth);
            context.DrawRectangle(new Rectangle(x, y + h - t, w, t), color, Depth);
            context.DrawRectangle(new Rectangle(x, y, t, h), color, Depth);
            context.DrawRectangle(new Rectangle(x + w - t, y, t, h), color, Depth);
        }
    }
}
