namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Signature Signer Info
    /// </summary>
    [DataContract(Name = "signature_signer")]
    public class SignatureSignerInfo
    {
        /// <summary>
        /// Signer name
        /// </summary>
        [System.Xml.Serialization.XmlElement("name")]
        [DataMember(Name = "name")]
        public string Name { get; set; }
    }
}
