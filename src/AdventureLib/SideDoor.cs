namespace AdventureLib
{
    /// <summary>
    /// An opening on the edge between two side-by-side rooms; walking into it passes through
    /// unless OpenAction blocks.
    /// </summary>
    public class SideDoor : Door
    {
        internal Room LeftRoom { get; set; }
        internal Room RightRoom { get; set; }
    }
}
