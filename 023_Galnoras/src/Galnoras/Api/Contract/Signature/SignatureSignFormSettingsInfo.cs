namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Signature Sign Form Settings Info
    /// </summary>
    [DataContract(Name = "signature_sign_form_settings_info")]
    public class SignatureSignFormSettingsInfo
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

        /// <summary>
        /// Email
        /// </summary>
        [DataMember(Name = "email")]
        [System.Xml.Serialization.XmlElement("email")]
        public string Email { get; set; }
    }
}
