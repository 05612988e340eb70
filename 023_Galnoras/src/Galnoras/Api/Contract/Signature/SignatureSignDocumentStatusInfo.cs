namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;

    using Galnoras.Common;

    /// <summary>
    /// Signature Sign Document Status Info
    /// </summary>
    [DataContract(Name = "signature_sign_document_status_info")]
    public class SignatureSignDocumentStatusInfo
    {
        /// <summary>
        /// Document id
        /// </summary>
        [DataMember(Name = "documentId")]
        [System.Xml.Serialization.XmlElement("documentId")]
        public string DocumentId { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember(Name = "status")]
        [System.Xml.Serialization.XmlElement("status")]
        public JobStatus? Status { get; set; }
    }
}
