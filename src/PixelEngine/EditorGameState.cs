namespace PixelEngine
{
    public static class EditorGameState
    {
        /// <summary>
        /// Opacity of editor panel backgrounds.
        /// </summary>
        public static float UIBackgroundAlpha { get { return 0.75f; } }
    }
}
