/*
 * A bitmap font whose glyphs all sit in same-size cells, with the cell size taken by splitting the
 * sheet into 16 columns and 6 rows; glyph lookup and string measuring both work in whole cells.
 */
using System;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// Fixed-cell bitmap font: a glyph sheet of 16 columns by 6 rows holding ASCII 32 to 127.
    /// </summary>
    public class PixFont
    {
        public PixImage Image { get; private set; }
        public int CellWidth { get { return Image.Width / 16; } }
        public int CellHeight { get { return Image.Height / 6; } }

        public PixFont(PixImage image)
        {
            Image = image;
        }

        public Rectangle GetGlyphRectangle(char c)
        {
            // Characters outside 32..127 map to the '?' cell; 'A' (65) is index 33, which is
            // column 1, row 2.
            int index = c < 32 || c > 127 ? '?' - 32 : c - 32;
            return new Rectangle((index % 16) * CellWidth, (index / 16) * CellHeight, CellWidth, CellHeight);
        }

        public Vector2 MeasureString(string text, float scale)
        {
            string[] lines = text.Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                longest = Math.Max(longest, line.Length);
            }
            // Width is the longest line in characters and height is the line count: "ab\ncde" at
            // scale 2 with 8x8 cells measures 48 by 32.
            return new Vector2(longest * CellWidth * scale, lines.Length * CellHeight * scale);
        }
    }
}
