using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get tags request result
    /// </summary>
    [DataContract]
    public class GetTagsResult : Result
    {   
        /// <summary>
        /// Gets or sets API id of document for which search was performed
        /// </summary>
        /// <value>The document id.</value>
        [XmlElement("document_id")]
        [DataMemberAttribute(Name = "document_id")]
        public decimal DocumentId { get; set; }

        /// <summary>
        /// Gets or sets array of tags associated with document
        /// </summary>
        /// <value>The tags.</value>
        [XmlArray("tags")]
        [XmlArrayItem("tag")]
        [DataMemberAttribute(Name = "tags")]
        public string[] Tags { get; set; }
    }
}
