namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// The document info.
    /// </summary>
    [DataContract]
    public class SignatureTemplateDocumentsResult : Result
    {
        /// <summary>
        /// Template id
        /// </summary>
        [XmlElement("templateIdId")]
        [DataMember(Name = "templateId")]
        public string TemplateId { get; set; }

        /// <summary>
        /// Document
        /// </summary>
        [XmlArrayItem("document")]
        [DataMember(Name = "documents")]
        [System.Xml.Serialization.XmlArray("documents")]
        public SignatureTemplateDocumentInfo[] Documents { get; set; }
    }
}
