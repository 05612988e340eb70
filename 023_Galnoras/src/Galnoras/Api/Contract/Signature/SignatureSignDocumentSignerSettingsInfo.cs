namespace Galnoras.Api.Contract.Signature
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Galnoras.Swagger.Attributes;

    /// <summary>
    /// Signature signature_sign_document_signer_settings
    /// </summary>
    [DataContract(Name = "signature_sign_document_signer_settings")]
    public class SignatureSignDocumentSignerSettingsInfo
    {
        /// <summary>
        /// Name
        /// </summary>
        [SwaggerApiProperty(Required = true)]
        [DataMember(Name = "name", IsRequired = true)]
        [System.Xml.Serialization.XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        [SwaggerApiProperty(Required = true)]
        [DataMember(Name = "email", IsRequired = true)]
        [System.Xml.Serialization.XmlElement("email")]
        public string Email { get; set; }

        /// <summary>
        /// Top
        /// </summary>
        [SwaggerApiProperty(Required = true)]
        [DataMember(Name = "top", IsRequired = true)]
        [System.Xml.Serialization.XmlElement("top")]
        public decimal Top { get; set; }

        /// <summary>
        /// Left
        /// </summary>
        [SwaggerApiProperty(Required = true)]
        [DataMember(Name = "left", IsRequired = true)]
        [System.Xml.Serialization.XmlElement("left")]
        public decimal Left { get; set; }

        /// <summary>
        /// Width
        /// </summary>
        [SwaggerApiProperty(Required = true)]
        [DataMember(Name = "width", IsRequired = true)]
        [System.Xml.Serialization.XmlElement("width")]
        public decimal Width { get; set; }

        /// <summary>
        /// Height
        /// </summary>
        [SwaggerApiProperty(Required = true)]
        [DataMember(Name = "height", IsRequired = true)]
        [System.Xml.Serialization.XmlElement("height")]
        public decimal Height { get; set; }

        /// <summary>
        /// Page
        /// </summary>
        [SwaggerApiProperty(Required = true)]
        [DataMember(Name = "placeSignatureOn", IsRequired = true)]
        [System.Xml.Serialization.XmlElement("placeSignatureOn")]
        public string PlaceSignatureOn { get; set; }

        /// <summary>
        /// Data
        /// </summary>
        [DataMember(Name = "data")]
        [System.Xml.Serialization.XmlElement("data")]
        public string Data { get; set; }

        /// <summary>
        /// Gets or sets Fields.
        /// </summary>
        [DataMember(Name = "fields")]
        [System.Xml.Serialization.XmlElement("fields")]
        public List<SignatureSignFieldSettingsInfo> Fields { get; set; }
    }
}
