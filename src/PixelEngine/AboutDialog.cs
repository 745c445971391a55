/*
 * Holds one settable text, which the pause menu's About entry shows.
 */
namespace PixelEngine
{
    public static class AboutDialog
    {
        public static string GameNameAndVersion { get; set; }
    }
}
