namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Signature Template Field Info
    /// </summary>
    [DataContract(Name = "signature_template_field_info")]
    public class SignatureTemplateFieldInfo
    {
        /// <summary>
        /// Id
        /// </summary>
        [DataMember(Name = "id")]
        [System.Xml.Serialization.XmlElement("id")]
        public string Id { get; set; }

        /// <summary>
        /// Template id
        /// </summary>
        [DataMember(Name = "templateId")]
        [System.Xml.Serialization.XmlElement("templateId")]
        public string TemplateId { get; set; }

        /// <summary>
        /// Recipient id
        /// </summary>
        [DataMember(Name = "recipientId")]
        [System.Xml.Serialization.XmlElement("recipientId")]
        public string RecipientId { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [DataMember(Name = "name")]
        [System.Xml.Serialization.XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// Mandatory
        /// </summary>
        [DataMember(Name = "mandatory")]
        [System.Xml.Serialization.XmlElement("mandatory")]
        public bool Mandatory { get; set; }

        /// <summary>
        /// Order
        /// </summary>
        [DataMember(Name = "order")]
        [System.Xml.Serialization.XmlElement("order")]
        public decimal Order { get; set; }

        /// <summary>
        /// Regular expression
        /// </summary>
        [DataMember(Name = "regularExpression")]
        [System.Xml.Serialization.XmlElement("regularExpression")]
        public string RegularExpression { get; set; }

        /// <summary>
        /// Signature field id
        /// </summary>
        [DataMember(Name = "signatureFieldId")]
        [System.Xml.Serialization.XmlElement("signatureFieldId")]
        public decimal? SignatureFieldId { get; set; }

        /// <summary>
        /// Locations
        /// </summary>
        [DataMember(Name = "locations")]
        [XmlArrayItem("location")]
        [XmlArray("locations")]
        public SignatureTemplateFieldLocationInfo[] Locations { get; set; }

        /// <summary>
        /// Gets or sets FieldType.
        /// </summary>
        [DataMember(Name = "fieldType")]
        [System.Xml.Serialization.XmlElement("fieldType")]
        public int FieldType { get; set; }

        /// <summary>
        /// Gets or sets AcceptableValues.
        /// </summary>
        [DataMember(Name = "acceptableValues")]
        [System.Xml.Serialization.XmlElement("acceptableValues")]
        public string AcceptableValues { get; set; }

        /// <summary>
        /// Gets or sets DefaultValue.
        /// </summary>
        [DataMember(Name = "defaultValue")]
        [System.Xml.Serialization.XmlElement("defaultValue")]
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets Tooltip.
        /// </summary>
        [DataMember(Name = "tooltip")]
        [System.Xml.Serialization.XmlElement("tooltip")]
        public string Tooltip { get; set; }

        /// <summary>
        /// Gets or sets GuidanceText.
        /// </summary>
        [DataMember(Name = "guidanceText")]
        [System.Xml.Serialization.XmlElement("guidanceText")]
        public string GuidanceText { get; set; }

        /// <summary>
        /// Gets or sets GroupName.
        /// </summary>
        [DataMember(Name = "groupName")]
        [System.Xml.Serialization.XmlElement("groupName")]
        public string GroupName { get; set; }

        /// <summary>
        /// Gets or sets Settings.
        /// </summary>
        [DataMember(Name = "settings")]
        [System.Xml.Serialization.XmlElement("settings")]
        public string Settings { get; set; }
    }
}
