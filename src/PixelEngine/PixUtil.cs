/*
 * Clamp limits a value to the range from min to max. Lerp blends linearly without clamping, so
 * Lerp(10, 20, 0.25) is 12.5 and an amount of 2 gives 30.
 */
namespace PixelEngine
{
    public static class PixUtil
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public static float Lerp(float from, float to, float amount)
        {
            return from + (to - from) * amount;
        }
    }
}
