namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// The sign document result.
    /// </summary>
    [DataContract]
    public class SignatureSignDocumentResult : Result
    {
        /// <summary>
        /// Job id
        /// </summary>
        [XmlElement("jobId")]
        [DataMember(Name = "jobId")]
        public string JobId { get; set; }
    }
}
