namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Signature signature_sign_document_settings
    /// </summary>
    [DataContract(Name = "signature_sign_document_settings")]
    public class SignatureSignDocumentSettingsInfo
    {
        /// <summary>
        /// Documents
        /// </summary>
        [DataMember(Name = "documents")]
        [System.Xml.Serialization.XmlElement("documents")]
        public SignatureSignDocumentDocumentSettingsInfo[] Documents { get; set; }

        /// <summary>
        /// Signers
        /// </summary>
        [DataMember(Name = "signers")]
        [System.Xml.Serialization.XmlElement("signers")]
        public SignatureSignDocumentSignerSettingsInfo[] Signers { get; set; }

        /// <summary>
        /// WaterMarkText
        /// </summary>
        [DataMember(Name = "waterMarkText")]
        [System.Xml.Serialization.XmlElement("waterMarkText")]
        public string WaterMarkText { get; set; }

        /// <summary>
        /// WaterMarkImage
        /// </summary>
        [DataMember(Name = "waterMarkImage")]
        [System.Xml.Serialization.XmlElement("waterMarkImage")]
        public string WaterMarkImage { get; set; }
    }
}
