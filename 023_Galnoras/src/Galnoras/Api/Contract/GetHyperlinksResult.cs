using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get hyperlinks request result
    /// </summary>
    [DataContract]
    public class GetHyperlinksResult : Result
    {
           
        /// <summary>
        /// Gets or sets API id of document for which hyperlinks search was performed
        /// </summary>
        /// <value>The document id.</value>
        [XmlElement("document_id")]
        [DataMemberAttribute(Name = "document_id")]
        public decimal DocumentId { get; set; }

        /// <summary>
        /// Gets or sets an array containing groups of hypelinks in documents where each group corresponds to one document page
        /// </summary>
        /// <value>The hyperlinks.</value>
        [XmlArray("links")]
        [XmlArrayItem("link")]
        [DataMemberAttribute(Name = "links")]
        public DocumentHyperlink[] Hyperlinks { get; set; }
    }
}
