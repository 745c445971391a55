using System.Collections.Generic;

namespace PixelEngine
{
    /// <summary>
    /// An entity the scene can test for overlap, by collision group.
    /// </summary>
    public class Pix2DCollidableObject : PixEntity
    {
        public bool CollisionEnabled { get; set; } = true;
        public List<string> CollisionGroups { get; } = new List<string>();
    }
}
