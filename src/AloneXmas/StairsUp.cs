/*
 * Door that passes "StairsUp" to its base, shows Go Upstairs and plays the Ladder sound.
 */
using AdventureLib;

namespace AloneXmas
{
    public class StairsUp : Door
    {
        public StairsUp()
            : base("StairsUp")
        {
            ActionString = "Go Upstairs";
            DoorSound = "Ladder";
        }
    }
}
