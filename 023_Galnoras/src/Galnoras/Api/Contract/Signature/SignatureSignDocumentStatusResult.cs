namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Signature Sign Document Status Result
    /// </summary>
    [DataContract]
    public class SignatureSignDocumentStatusResult : Result
    {
        /// <summary>
        /// Documents info
        /// </summary>
        [DataMember(Name = "documents")]
        [System.Xml.Serialization.XmlElement("documents")]
        public SignatureSignDocumentStatusInfo[] Documents { get; set; }
    }
}
