using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents signature template recipient info
    /// </summary>
    [DataContract(Name = "signature_template_recipient")]
    public class SignatureTemplateRecipientInfo
    {
        /// <summary>
        /// Signature template recipient info
        /// </summary>
        public SignatureTemplateRecipientInfo()
        {
        }

        /// <summary>
        /// Recipient id
        /// </summary>
        [DataMember(Name = "id")]
        [XmlElement(ElementName="id")]
        public string Id { get; set; }
        /// <summary>
        /// Nick name
        /// </summary>
        [DataMember(Name = "nickname")]
        [XmlElement(ElementName="nickname")]
        public string NickName { get; set; }
        /// <summary>
        /// Order
        /// </summary>
        [DataMember(Name = "order")]
        [XmlElement(ElementName="order")]
        public short Order { get; set; }
        /// <summary>
        /// Role id
        /// </summary>
        [DataMember(Name = "roleId")]
        [XmlElement(ElementName="roleId")]
        public decimal RoleId { get; set; }
    }
}
