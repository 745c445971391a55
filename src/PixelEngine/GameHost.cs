namespace PixelEngine
{
    /// <summary>
    /// Platform host settings. Sign-in is not rebuilt here: RequireSignIn is a plain setting.
    /// </summary>
    public static class GameHost
    {
        public static bool RequireSignIn { get; set; }
    }
}
