// Stands in for the platform achievements service: records each award instead of sending it.
using System;
using System.Collections.Generic;

namespace PixelEngine
{
    public class AchievementRecorder : IAchievementInterface
    {
        public List<string> Awarded = new List<string>();

        public void AwardAchievement(string id)
        {
            Awarded.Add(id);
            Console.WriteLine("Achievement: " + id);
        }
    }
}
