/*
 * Entry point that runs AloneXmasGame at 1280 by 720 through PixGameHost.
 */
using PixelEngine;

namespace AloneXmas
{
    public static class Program
    {
        public static void Main()
        {
            PixGameHost.Run(new AloneXmasGame(1280, 720));
        }
    }
}
