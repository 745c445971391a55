/*
 * Writes one pixel into a row-major color array at index y times width plus x.
 */
namespace PixelEngine
{
    public static class PixImageGen
    {
        public static void SetTexturePixel(PixColor[] data, int width, int x, int y, PixColor color)
        {
            data[y * width + x] = color;
        }
    }
}
