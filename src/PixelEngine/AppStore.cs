namespace PixelEngine
{
    /// <summary>
    /// The platform store this build runs under. The desktop build has no store of its own; the
    /// stand-in in stubs/ answers trial and achievements.
    /// </summary>
    public static class AppStore
    {
        public static EAppStore StoreType { get { return EAppStore.None; } }

        public static IAchievementInterface AchievementInterface { get { return StoreStandIn.Achievements; } }
    }
}
