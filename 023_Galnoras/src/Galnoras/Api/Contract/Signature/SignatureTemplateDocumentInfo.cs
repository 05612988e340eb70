namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Signature Template Document Info
    /// </summary>
    [DataContract(Name = "signature_template_document")]
    public class SignatureTemplateDocumentInfo
    {
        /// <summary>
        /// Document id
        /// </summary>
        [DataMember(Name = "documentId")]
        [System.Xml.Serialization.XmlElement("documentId")]
        public string DocumentId { get; set; }

        /// <summary>
        /// Template id
        /// </summary>
        [DataMember(Name = "templateId")]
        [System.Xml.Serialization.XmlElement("templateId")]
        public string TemplateId { get; set; }

        /// <summary>
        /// Order
        /// </summary>
        [DataMember(Name = "order")]
        [System.Xml.Serialization.XmlElement("order")]
        public int Order { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [DataMember(Name = "name")]
        [System.Xml.Serialization.XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// Original document md5
        /// </summary>
        [DataMember(Name = "originalDocumentMD5")]
        [System.Xml.Serialization.XmlElement("originalDocumentMD5")]
        public string OriginalDocumentMD5 { get; set; }

        /// <summary>
        /// Original document pages count
        /// </summary>
        [DataMember(Name = "originalDocumentPagesCount")]
        [System.Xml.Serialization.XmlElement("originalDocumentPagesCount")]
        public int OriginalDocumentPagesCount { get; set; }

        /// <summary>
        /// Fields count
        /// </summary>
        [DataMember(Name = "fieldsCount")]
        [System.Xml.Serialization.XmlElement("fieldsCount")]
        public int FieldsCount { get; set; }

        /// <summary>
        /// Gets or sets OriginalDocumentId.
        /// </summary>
        [DataMember(Name = "originalDocumentId")]
        [System.Xml.Serialization.XmlElement("originalDocumentId")]
        public string OriginalDocumentId { get; set; }
    }
}
