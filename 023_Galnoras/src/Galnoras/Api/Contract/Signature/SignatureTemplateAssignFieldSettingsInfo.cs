namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Signature signature_template_assign_field_settings_info
    /// </summary>
    [DataContract(Name = "signature_template_assign_field_settings_info")]
    public class SignatureTemplateAssignFieldSettingsInfo
    {
        /// <summary>
        /// Current recipient id
        /// </summary>
        [DataMember(IsRequired = false, Name = "currentRecipientId")]
        [System.Xml.Serialization.XmlElement("currentRecipientId")]
        public string CurrentRecipientId { get; set; }

        /// <summary>
        /// New recipient id
        /// </summary>
        [DataMember(IsRequired = false, Name = "newRecipientId")]
        [System.Xml.Serialization.XmlElement("newRecipientId")]
        public string NewRecipientId { get; set; }

    }
}
