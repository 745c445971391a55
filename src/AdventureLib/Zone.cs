namespace AdventureLib
{
    /// <summary>
    /// A named group of rooms sharing a ground level.
    /// </summary>
    public class Zone
    {
        public string Name { get; set; }
    }
}
