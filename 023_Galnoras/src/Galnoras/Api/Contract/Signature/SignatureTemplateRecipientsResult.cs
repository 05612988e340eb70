using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents signature template recipients result
    /// </summary>
    [DataContract]
    public class SignatureTemplateRecipientsResult : Result
    {
        /// <summary>
        /// Template Id
        /// </summary>
        [DataMember(Name = "templateId")]
        [XmlElement(ElementName="templateId")]
        public string TemplateId { get; set; }
        /// <summary>
        /// Recipients
        /// </summary>
        [DataMember(Name = "recipients")]
        [XmlArray("recipients")]
        [XmlArrayItem("recipient")]
        public SignatureTemplateRecipientInfo[] Recipients { get; set; }
    }
}
