namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The document info.
    /// </summary>
    [DataContract]
    public class SignatureTemplateDocumentResult : Result
    {
        /// <summary>
        /// Template id
        /// </summary>
        [DataMember(Name = "templateId")]
        [System.Xml.Serialization.XmlElement("templateId")]
        public string TemplateId { get; set; }

        /// <summary>
        /// Document
        /// </summary>
        [DataMember(Name = "document")]
        [System.Xml.Serialization.XmlElement("document")]
        public SignatureTemplateDocumentInfo Document { get; set; }
    }
}
