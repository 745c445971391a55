/*
 * Door that passes "StairsDown" to its base, shows Go Downstairs and plays the Ladder sound.
 */
using AdventureLib;

namespace AloneXmas
{
    public class StairsDown : Door
    {
        public StairsDown()
            : base("StairsDown")
        {
            ActionString = "Go Downstairs";
            DoorSound = "Ladder";
        }
    }
}
