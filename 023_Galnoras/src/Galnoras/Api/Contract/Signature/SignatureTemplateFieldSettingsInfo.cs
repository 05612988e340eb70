/*
 * Describes one field placed on a signature template page: where it sits (page, X/Y position,
 * size), how its text is styled, and how its input is checked and prefilled. Each property has
 * matching DataMember and XmlElement names, so DataContractSerializer and XmlSerializer read and
 * write the same element names. Only Page, LocationX and LocationY are IsRequired, so
 * DataContractSerializer throws when reading data that lacks any of them. Every other member may
 * be absent and then keeps its type default (0, false or null), except Mandatory.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Swagger.Attributes;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Signature template filed info
    /// </summary>
    [DataContract(Name = "signature_template_field_settings_info")]
    public class SignatureTemplateFieldSettingsInfo
    {
        /// <summary>
        /// This backing field gives Mandatory a default of true, where a bool auto-property would
        /// start false. The initializer runs on direct construction and under XmlSerializer, which
        /// calls the parameterless constructor. DataContractSerializer creates objects without
        /// running constructors or field initializers, so when it reads data with no mandatory
        /// element the field stays false. Anything that depends on the true default should set the
        /// property explicitly rather than rely on this field.
        /// </summary>
        private bool _mandatory = true;

        /// <summary>
        /// Signature template filed info constructor
        /// </summary>
        public SignatureTemplateFieldSettingsInfo()
        {
        }

        /// <summary>
        /// Name
        /// </summary>
        [DataMember(Name = "name", IsRequired = false)]
        [XmlElement(ElementName="name")]
        public string Name { get; set; }
        /// <summary>
        /// Mandatory
        /// </summary>
        [DataMember(Name = "mandatory", IsRequired = false)]
        [XmlElement(ElementName="mandatory")]
        public bool Mandatory { get { return _mandatory; } set { _mandatory = value; } }
        /// <summary>
        /// Order
        /// </summary>
        [DataMember(Name = "order", IsRequired = false)]
        [XmlElement(ElementName="order")]
        public int Order { get; set; }
        /// <summary>
        /// Page
        /// </summary>
        [DataMember(Name = "page", IsRequired = true)]
        [XmlElement(ElementName="page")]
        [SwaggerApiProperty(Required = true)]
        public int Page { get; set; }
        /// <summary>
        /// Location X
        /// </summary>
        [DataMember(Name = "locationX", IsRequired = true)]
        [XmlElement(ElementName="locationX")]
        [SwaggerApiProperty(Required = true)]
        public decimal LocationX { get; set; }
        /// <summary>
        /// Location Y
        /// </summary>
        [DataMember(Name = "locationY", IsRequired = true)]
        [XmlElement(ElementName="locationY")]
        [SwaggerApiProperty(Required = true)]
        public decimal LocationY { get; set; }
        /// <summary>
        /// Location height
        /// </summary>
        [DataMember(Name = "locationHeight", IsRequired = false)]
        [XmlElement(ElementName="locationHeight")]
        public decimal LocationHeight { get; set; }
        /// <summary>
        /// Location width
        /// </summary>
        [DataMember(Name = "locationWidth", IsRequired = false)]
        [XmlElement(ElementName="locationWidth")]
        public decimal LocationWidth { get; set; }
        /// <summary>
        /// Regular expression
        /// </summary>
        [DataMember(Name = "regularExpression", IsRequired = false)]
        [XmlElement(ElementName="regularExpression")]
        public string RegularExpression { get; set; }
        /// <summary>
        /// Font type
        /// </summary>
        [DataMember(Name = "fontName", IsRequired = false)]
        [XmlElement(ElementName="fontName")]
        public string FontName { get; set; }
        /// <summary>
        /// Font color
        /// </summary>
        [DataMember(Name = "fontColor", IsRequired = false)]
        [XmlElement(ElementName="fontColor")]
        public string FontColor { get; set; }
        /// <summary>
        /// Font size
        /// </summary>
        [DataMember(Name = "fontSize", IsRequired = false)]
        [XmlElement(ElementName="fontSize")]
        public decimal FontSize { get; set; }
        /// <summary>
        /// Font bold
        /// </summary>
        [DataMember(Name = "fontBold", IsRequired = false)]
        [XmlElement(ElementName="fontBold")]
        public bool FontBold { get; set; }
        /// <summary>
        /// Font italic
        /// </summary>
        [DataMember(Name = "fontItalic", IsRequired = false)]
        [XmlElement(ElementName="fontItalic")]
        public bool FontItalic { get; set; }
        /// <summary>
        /// Font underline
        /// </summary>
        [DataMember(Name = "fontUnderline", IsRequired = false)]
        [XmlElement(ElementName="fontUnderline")]
        public bool FontUnderline { get; set; }
        /// <summary>
        /// Force new field
        /// </summary>
        [DataMember(Name = "forceNewField", IsRequired = false)]
        [XmlElement(ElementName="forceNewField")]
        public bool ForceNewField { get; set; }
        /// <summary>
        /// Acceptable values
        /// </summary>
        [DataMember(Name = "acceptableValues")]
        [XmlElement(ElementName="acceptableValues")]
        public string AcceptableValues { get; set; }
        /// <summary>
        /// Default value
        /// </summary>
        [DataMember(Name = "defaultValue")]
        [XmlElement(ElementName="defaultValue")]
        public string DefaultValue { get; set; }
        /// <summary>
        /// Tool tip
        /// </summary>
        [DataMember(Name = "tooltip")]
        [XmlElement(ElementName="tooltip")]
        public string Tooltip { get; set; }
        /// <summary>
        /// Align
        /// </summary>
        [DataMember(Name = "align")]
        [XmlElement(ElementName="align")]
        public byte Align { get; set; }
        /// <summary>
        /// Guidance text
        /// </summary>
        [DataMember(Name = "guidanceText")]
        [XmlElement(ElementName="guidanceText")]
        public string GuidanceText { get; set; }
        /// <summary>
        /// Group name
        /// </summary>
        [DataMember(Name = "groupName")]
        [XmlElement(ElementName="groupName")]
        public string GroupName { get; set; }
        /// <summary>
        /// Field type
        /// </summary>
        [DataMember(Name = "fieldType")]
        [XmlElement(ElementName="fieldType")]
        public int FieldType { get; set; }
        /// <summary>
        /// Settings
        /// </summary>
        [DataMember(Name = "settings")]
        [XmlElement(ElementName="settings")]
        public string Settings { get; set; }
        /// <summary>
        /// Page width
        /// </summary>
        [DataMember(Name = "pageWidth")]
        [XmlElement(ElementName="pageWidth")]
        public int PageWidth { get; set; }
        /// <summary>
        /// Page height
        /// </summary>
        [DataMember(Name = "pageHeight")]
        [XmlElement(ElementName="pageHeight")]
        public int PageHeight { get; set; }
    }
}
