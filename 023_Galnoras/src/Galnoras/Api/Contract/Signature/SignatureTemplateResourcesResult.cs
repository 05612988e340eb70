using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents signature template resources result
    /// </summary>
    [DataContract]
    public class SignatureTemplateResourcesResult : Result
    {
        /// <summary>
        /// Documents
        /// </summary>
        [DataMember(Name = "documents")]
        [XmlArray("documents")]
        [XmlArrayItem("document")]
        public SignatureTemplateDocumentInfo[] Documents { get; set; }
        /// <summary>
        /// Recipients
        /// </summary>
        [DataMember(Name = "recipients")]
        [XmlArray("recipients")]
        [XmlArrayItem("recipient")]
        public SignatureTemplateRecipientInfo[] Recipients { get; set; }
        /// <summary>
        /// Tags
        /// </summary>
        [DataMember(Name = "tags")]
        [XmlArray("tags")]
        [XmlArrayItem("tags")]
        public string[] Tags { get; set; }
    }
}
