namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;

    using Galnoras.Swagger.Attributes;

    /// <summary>
    /// Signature signature_sign_envelope_settings_info
    /// </summary>
    [DataContract(Name = "signature_sign_envelope_settings_info")]
    public class SignatureSignEnvelopeSettingsInfo
    {
        /// <summary>
        /// Auth data
        /// </summary>
        [DataMember(Name = "authData")]
        [System.Xml.Serialization.XmlElement("authData")]
        public string AuthData { get; set; }

        /// <summary>
        /// Comment
        /// </summary>
        [DataMember(Name = "comment")]
        [System.Xml.Serialization.XmlElement("comment")]
        public string Comment { get; set; }
    }
}
