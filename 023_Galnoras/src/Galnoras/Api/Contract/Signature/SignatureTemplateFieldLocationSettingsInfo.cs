namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;

    using Galnoras.Swagger.Attributes;

    /// <summary>
    /// Signature signature_template_field_location_settings
    /// </summary>
    [DataContract(Name = "signature_template_field_location_settings_info")]
    public class SignatureTemplateFieldLocationSettingsInfo
    {
        /// <summary>
        /// Page
        /// </summary>
        [SwaggerApiProperty(Required = true)]
        [DataMember(Name = "page", IsRequired = true)]
        [System.Xml.Serialization.XmlElement("page")]
        public int Page { get; set; }

        /// <summary>
        /// Location X
        /// </summary>
        [SwaggerApiProperty(Required = true)]
        [DataMember(Name = "locationX", IsRequired = true)]
        [System.Xml.Serialization.XmlElement("locationX")]
        public decimal LocationX { get; set; }

        /// <summary>
        /// Location Y
        /// </summary>
        [SwaggerApiProperty(Required = true)]
        [DataMember(Name = "locationY", IsRequired = true)]
        [System.Xml.Serialization.XmlElement("locationY")]
        public decimal LocationY { get; set; }

        /// <summary>
        /// Location Width
        /// </summary>
        [SwaggerApiProperty(Required = true)]
        [DataMember(Name = "locationWidth", IsRequired = true)]
        [System.Xml.Serialization.XmlElement("locationWidth")]
        public decimal LocationWidth { get; set; }

        /// <summary>
        /// Location Height
        /// </summary>
        [SwaggerApiProperty(Required = true)]
        [DataMember(Name = "locationHeight", IsRequired = true)]
        [System.Xml.Serialization.XmlElement("locationHeight")]
        public decimal LocationHeight { get; set; }

        /// <summary>
        /// Font name
        /// </summary>
        [DataMember(Name = "fontName")]
        [System.Xml.Serialization.XmlElement("fontName")]
        public string FontName { get; set; }

        /// <summary>
        /// Font color
        /// </summary>
        [DataMember(Name = "fontColor")]
        [System.Xml.Serialization.XmlElement("fontColor")]
        public string FontColor { get; set; }

        /// <summary>
        /// Font size
        /// </summary>
        [DataMember(Name = "fontSize")]
        [System.Xml.Serialization.XmlElement("fontSize")]
        public decimal FontSize { get; set; }

        /// <summary>
        /// Font bold
        /// </summary>
        [DataMember(Name = "fontBold")]
        [System.Xml.Serialization.XmlElement("fontBold")]
        public bool FontBold { get; set; }

        /// <summary>
        /// Font italic
        /// </summary>
        [DataMember(Name = "fontItalic")]
        [System.Xml.Serialization.XmlElement("fontItalic")]
        public bool FontItalic { get; set; }

        /// <summary>
        /// FonUnderline
        /// </summary>
        [DataMember(Name = "fontUnderline")]
        [System.Xml.Serialization.XmlElement("fontUnderline")]
        public bool FontUnderline { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether ForceNewField.
        /// </summary>
        [DataMember(Name = "forceNewField")]
        [System.Xml.Serialization.XmlElement("forceNewField")]
        public bool ForceNewField { get; set; }

        /// <summary>
        /// Align
        /// </summary>
        [DataMember(Name = "align")]
        [System.Xml.Serialization.XmlElement("align")]
        public byte Align { get; set; }

        /// <summary>
        /// Gets or sets PageWidth.
        /// </summary>
        [DataMember(Name = "pageWidth")]
        [System.Xml.Serialization.XmlElement("pageWidth")]
        public int PageWidth { get; set; }

        /// <summary>
        /// Gets or sets PageHeight.
        /// </summary>
        [DataMember(Name = "pageHeight")]
        [System.Xml.Serialization.XmlElement("pageHeight")]
        public int PageHeight { get; set; }
    }
}
