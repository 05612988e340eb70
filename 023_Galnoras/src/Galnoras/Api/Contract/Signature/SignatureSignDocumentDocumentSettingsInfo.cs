namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;

    using Galnoras.Swagger.Attributes;

    using Newtonsoft.Json;
    using System.Xml.Serialization;

    /// <summary>
    /// Signature signature_sign_document_document_settings
    /// </summary>
    [DataContract(Name = "signature_sign_document_document_settings")]
    public class SignatureSignDocumentDocumentSettingsInfo 
    {
        /// <summary>
        /// Name
        /// </summary>
        [SwaggerApiProperty(Required = true)]
        [DataMember(Name = "name", IsRequired = true)]
        [XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// Data
        /// </summary>
        [SwaggerApiProperty(Required = true)]
        [DataMember(Name = "data", IsRequired = true)]
        [XmlElement("data")]
        public string Data { get; set; }
    }
}
