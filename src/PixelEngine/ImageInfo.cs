using System.Xml.Serialization;

namespace PixelEngine
{
    /// <summary>
    /// One manifest entry; sprite sizes are in art pixels, 0 meaning the whole image.
    /// </summary>
    public class ImageInfo
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public int SpriteWidth { get; set; }

        [XmlAttribute]
        public int SpriteHeight { get; set; }

        /// <summary>
        /// Screen pixels per art pixel; 0 means PixGame.PixelScale (UI art such as the colour
        /// picker cursor is scaled by the UI instead).
        /// </summary>
        [XmlAttribute]
        public int Scale { get; set; }
    }
}
