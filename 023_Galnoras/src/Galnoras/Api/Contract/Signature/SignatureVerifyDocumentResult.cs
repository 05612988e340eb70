using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents Signature verify result
    /// </summary>
    [DataContract]
    public class SignatureVerifyDocumentResult : Result
    {
        /// <summary>
        /// Authentic flag
        /// </summary>
        [DataMember(Name = "authentic")]
        [XmlElement(ElementName="authentic")]
        public bool Authentic { get; set; }
        /// <summary>
        /// Dates signed
        /// </summary>
        [DataMember(Name = "datesSigned")]
        [XmlElement(ElementName="datesSigned")]
        public string[] DatesSigned { get; set; }
        /// <summary>
        /// References
        /// </summary>
        [DataMember(Name = "references")]
        [XmlElement(ElementName="references")]
        public string[] References { get; set; }
        /// <summary>
        /// Recipients who signed document
        /// </summary>
        [DataMember(Name = "recipients")]
        [XmlElement(ElementName="recipients")]
        public SignatureSignerInfo[] Recipients { get; set; }
    }
}
