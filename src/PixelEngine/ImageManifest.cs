using System.Collections.Generic;
using System.Xml.Serialization;

namespace PixelEngine
{
    /// <summary>
    /// Content/Textures/ImageManifest.xml: the frame size of each image (its file is the name plus ".png").
    /// </summary>
    public class ImageManifest
    {
        [XmlArray("Images")]
        [XmlArrayItem("ImageInfo")]
        public List<ImageInfo> Images { get; set; } = new List<ImageInfo>();
    }
}
