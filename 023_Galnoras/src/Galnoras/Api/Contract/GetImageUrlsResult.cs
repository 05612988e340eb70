using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Contains result of requesting document image URLs
    /// </summary>
    [DataContract]
    public class GetImageUrlsResult : Result
    {
        /// <summary>
        /// Gets or sets WS request result payload
        /// </summary>
        /// <value>The image urls.</value>
        [DataMemberAttribute(Name = "image_urls")]
        [XmlElement("image_urls")]
        public string[] ImageUrls { get; set; }
    }
}
