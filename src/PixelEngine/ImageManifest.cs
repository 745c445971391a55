using System.Collections.Generic;
using System.Xml.Serialization;

namespace PixelEngine
{
    /// <summary>
    /// Content/Textures/ImageManifest.xml: the file and frame size of each image.
    /// </summary>
    public class ImageManifest
    {
        [XmlArray("Images")]
        [XmlArrayItem("ImageInfo")]
        public List<ImageInfo> Images { get; set; } = new List<ImageInfo>();
    }
}
