using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents signature template recipient result
    /// </summary>
    [DataContract]
    public class SignatureTemplateRecipientResult : Result
    {
        /// <summary>
        /// Template Id
        /// </summary>
        [DataMember(Name = "templateId")]
        [XmlElement(ElementName="templateId")]
        public string TemplateId { get; set; }
        /// <summary>
        /// Recipient
        /// </summary>
        [DataMember(Name = "recipient")]
        [XmlElement(ElementName="recipient")]
        public SignatureTemplateRecipientInfo Recipient { get; set; }
    }
}
