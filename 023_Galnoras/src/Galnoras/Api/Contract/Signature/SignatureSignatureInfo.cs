/*
 * A stored signature: identifiers for the owning user and recipient, name parts, company and
 * position, and text initials. It also holds the signature and initials images, each both as a
 * file identifier and as a URL. The System using supplies Nullable and DateTime.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [DataContract(Name = "signature_signature")]
    public class SignatureSignatureInfo
    {
        public SignatureSignatureInfo()
        {

        }

        [DataMember(Name = "id")]
        [XmlElement("id")]
        public string Id { get; set; }

        [XmlElement("userGuid")]
        [DataMember(Name = "userGuid")]
        public string UserGuid { get; set; }

        /// <summary>
        /// This is a nullable decimal, so an unset recipient identifier stays null instead of
        /// becoming zero. XmlSerializer leaves the element out when it is null.
        /// </summary>
        [DataMember(Name = "recipientId")]
        [XmlElement("recipientId")]
        public Nullable<decimal> RecipientId { get; set; }

        [DataMember(Name = "name")]
        [XmlElement("name")]
        public string Name { get; set; }

        [XmlElement("companyName")]
        [DataMember(Name = "companyName")]
        public string CompanyName { get; set; }

        [DataMember(Name = "position")]
        [XmlElement("position")]
        public string Position { get; set; }

        [XmlElement("firstName")]
        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        [XmlElement("lastName")]
        [DataMember(Name = "lastName")]
        public string LastName { get; set; }

        [XmlElement("fullName")]
        [DataMember(Name = "fullName")]
        public string FullName { get; set; }

        [XmlElement("textInitials")]
        [DataMember(Name = "textInitials")]
        public string TextInitials { get; set; }

        /// <summary>
        /// Each image is described twice, by a numeric file identifier and by a URL. The two are
        /// separate properties, and nothing here keeps them consistent.
        /// </summary>
        [DataMember(Name = "signatureImageFileId")]
        [XmlElement("signatureImageFileId")]
        public Nullable<decimal> SignatureImageFileId { get; set; }

        [XmlElement("initialsImageFileId")]
        [DataMember(Name = "initialsImageFileId")]
        public Nullable<decimal> InitialsImageFileId { get; set; }

        [XmlElement("signatureImageUrl")]
        [DataMember(Name = "signatureImageUrl")]
        public string SignatureImageUrl { get; set; }

        [DataMember(Name = "initialsImageUrl")]
        [XmlElement("initialsImageUrl")]
        public string InitialsImageUrl { get; set; }

        /// <summary>
        /// This is a DateTime rather than a string as in SignatureFormInfo. A missing value reads
        /// as DateTime.MinValue, and both XML serializers write it in XML date-time form.
        /// </summary>
        [XmlElement("createdTimeStamp")]
        [DataMember(Name = "createdTimeStamp")]
        public DateTime CreatedTimeStamp { get; set; }
    }
}
