/*
 * Input settings for a signature: name parts, company, position, text initials, and the signature
 * and initials data as strings. Unlike SignatureSignatureInfo, it carries data strings in place of
 * image file identifiers and URLs, and it has no identifiers or timestamp.
 */
using Galnoras.Swagger.Attributes;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [DataContract(Name = "signature_signature_settings_info")]
    public class SignatureSignatureSettingsInfo
    {
        public SignatureSignatureSettingsInfo()
        {

        }

        [XmlElement("name")]
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "companyName")]
        [XmlElement("companyName")]
        public string CompanyName { get; set; }

        [XmlElement("position")]
        [DataMember(Name = "position")]
        public string Position { get; set; }

        /// <summary>
        /// Only first and last name carry the Swagger required flag, and nothing in this class
        /// enforces it.
        /// </summary>
        [DataMember(Name = "firstName")]
        [XmlElement("firstName")]
        [SwaggerApiProperty(Required = true)]
        public string FirstName { get; set; }

        [DataMember(Name = "lastName")]
        [SwaggerApiProperty(Required = true)]
        [XmlElement("lastName")]
        public string LastName { get; set; }

        [XmlElement("textInitials")]
        [DataMember(Name = "textInitials")]
        public string TextInitials { get; set; }

        /// <summary>
        /// Signature and initials data are opaque strings here; neither serializer interprets or
        /// checks their content.
        /// </summary>
        [XmlElement("signatureData")]
        [DataMember(Name = "signatureData")]
        public string SignatureData { get; set; }

        [DataMember(Name = "initialsData")]
        [XmlElement("initialsData")]
        public string InitialsData { get; set; }
    }
}
