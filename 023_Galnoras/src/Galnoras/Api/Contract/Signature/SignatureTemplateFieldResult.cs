namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The template field result.
    /// </summary>
    [DataContract]
    public class SignatureTemplateFieldResult : Result
    {
        /// <summary>
        /// Template id
        /// </summary>
        [DataMember(Name = "templateId")]
        [System.Xml.Serialization.XmlElement("templateId")]
        public string TemplateId { get; set; }

        /// <summary>
        /// Document id
        /// </summary>
        [DataMember(Name = "documentId")]
        [System.Xml.Serialization.XmlElement("documentId")]
        public string DocumentId { get; set; }

        /// <summary>
        /// Recipient id
        /// </summary>
        [DataMember(Name = "recipientId")]
        [System.Xml.Serialization.XmlElement("recipientId")]
        public string RecipientId { get; set; }

        /// <summary>
        /// Field
        /// </summary>
        [DataMember(Name = "field")]
        [System.Xml.Serialization.XmlElement("field")]
        public SignatureTemplateFieldInfo Field { get; set; }
    }
}
