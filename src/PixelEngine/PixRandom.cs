using System;

namespace PixelEngine
{
    /// <summary>
    /// Next() gives a float fraction in [0,1); Next(n) an int in [0,n).
    /// </summary>
    public class PixRandom
    {
        private Random random = new Random();

        public float Next()
        {
            return (float)random.NextDouble();
        }

        public int Next(int max)
        {
            return random.Next(max);
        }
    }
}
