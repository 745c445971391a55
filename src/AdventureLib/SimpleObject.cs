namespace AdventureLib
{
    /// <summary>
    /// Scenery drawn from one image.
    /// </summary>
    public class SimpleObject : RoomObject
    {
        public SimpleObject(string imageName)
        {
            InitializeFromSimpleImage(imageName);
        }
    }
}
