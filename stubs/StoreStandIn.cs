// Stands in for the platform app store (trial mode and the achievements service), which cannot be had here.
namespace PixelEngine
{
    public static class StoreStandIn
    {
        // False = trial; only a test sets it.
        public static bool IsPaid { get; set; }

        public static AchievementRecorder Achievements { get; } = new AchievementRecorder();
    }
}
