namespace PixelEngine
{
    /// <summary>
    /// Text translation; this build has one language, so text comes back as it is.
    /// </summary>
    public static class TR
    {
        public static string T(string text)
        {
            return text;
        }
    }
}
