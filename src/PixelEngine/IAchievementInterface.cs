/*
 * A single hook for awarding an achievement by its string id.
 */
namespace PixelEngine
{
    public interface IAchievementInterface
    {
        void AwardAchievement(string id);
    }
}
