using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Common;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// List document foreign types request result
    /// </summary>
    [DataContract]
    public class GetDocumentForeignTypesResult : Result
    {
        /// <summary>
        /// Gets or sets list of available types
        /// </summary>
        /// <value>The types.</value>
        [XmlElement("types")]
        [DataMemberAttribute(Name = "types")]        
        public FileType[] Types { get; set; }
    }
}
