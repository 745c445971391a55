/*
 * An 8-bit RGBA colour. The float constructor and the scale operator clamp each channel to 0..1
 * and round it to a byte. FromHSV takes hue in degrees, while GetHSV returns hue as a fraction of
 * the circle.
 */
using System;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    public struct PixColor
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public PixColor(float r, float g, float b, float a)
        {
            R = ToByte(r);
            G = ToByte(g);
            B = ToByte(b);
            A = ToByte(a);
        }

        public PixColor(byte r, byte g, byte b)
            : this(r, g, b, 255)
        {
        }

        public PixColor(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public static PixColor White { get { return new PixColor(255, 255, 255); } }
        public static PixColor Black { get { return new PixColor(0, 0, 0); } }
        public static PixColor Yellow { get { return new PixColor(255, 255, 0); } }

        /// <summary>
        /// Hue in degrees, saturation and value in 0..1.
        /// </summary>
        public static PixColor FromHSV(float hue, float saturation, float value)
        {
            // Wraps negative and large hues into 0..360 and then into a sextant 0..6; for example,
            // -30 becomes 330 and then 5.5.
            float h = ((hue % 360) + 360) % 360 / 60f;
            float c = value * saturation;
            // x is the secondary component, which rises or falls across the sextant; at h 5.5, x
            // is c * 0.5.
            float x = c * (1 - Math.Abs(h % 2 - 1));
            float m = value - c;
            float r = 0, g = 0, b = 0;
            switch ((int)h)
            {
                case 0: r = c; g = x; break;
                case 1: r = x; g = c; break;
                case 2: g = c; b = x; break;
                case 3: g = x; b = c; break;
                case 4: r = x; b = c; break;
                // The default case covers sextant 5, from 300 up to 360 degrees.
                default: r = c; b = x; break;
            }
            // Adding m lifts every channel so that the largest one equals value.
            return new PixColor(r + m, g + m, b + m, 1f);
        }

        /// <summary>
        /// Hue comes out in 0..1 (a fraction of the full circle).
        /// </summary>
        public void GetHSV(out float hue, out float saturation, out float value)
        {
            float r = R / 255f, g = G / 255f, b = B / 255f;
            float max = Math.Max(r, Math.Max(g, b));
            float min = Math.Min(r, Math.Min(g, b));
            float delta = max - min;
            value = max;
            saturation = max > 0 ? delta / max : 0;
            hue = 0;
            if (delta > 0)
            {
                if (max == r)
                {
                    // Adding 6 and taking % 6 keep red-dominant hues positive: magenta (1, 0, 1)
                    // gives -1 + 6 = 5, which /6 turns into about 0.833.
                    hue = ((g - b) / delta + 6) % 6;
                }
                else if (max == g)
                {
                    hue = (b - r) / delta + 2;
                }
                else
                {
                    hue = (r - g) / delta + 4;
                }
                hue /= 6f;
            }
        }

        public static PixColor operator *(PixColor color, float scale)
        {
            // Alpha is scaled too, so White * 0.5 is half-bright grey at half opacity; scales
            // above 1 saturate at 255.
            return new PixColor(color.R / 255f * scale, color.G / 255f * scale, color.B / 255f * scale, color.A / 255f * scale);
        }

        public Color ToXna()
        {
            return new Color(R, G, B, A);
        }

        private static byte ToByte(float value)
        {
            // Clamping before scaling keeps out-of-range floats from wrapping in the byte cast.
            return (byte)Math.Round(PixUtil.Clamp(value, 0f, 1f) * 255f);
        }
    }
}
