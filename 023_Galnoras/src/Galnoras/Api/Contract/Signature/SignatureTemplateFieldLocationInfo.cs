namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Signature Template Field Location Info
    /// </summary>
    [DataContract(Name = "signature_template_field_location_info")]
    public class SignatureTemplateFieldLocationInfo
    {
        /// <summary>
        /// Id
        /// </summary>
        [DataMember(Name = "id")]
        [System.Xml.Serialization.XmlElement("id")]
        public string Id { get; set; }

        /// <summary>
        /// Document id
        /// </summary>
        [DataMember(Name = "documentId")]
        [System.Xml.Serialization.XmlElement("documentId")]
        public string DocumentId { get; set; }

        /// <summary>
        /// Field id
        /// </summary>
        [DataMember(Name = "fieldId")]
        [System.Xml.Serialization.XmlElement("fieldId")]
        public string FieldId { get; set; }

        /// <summary>
        /// Page
        /// </summary>
        [DataMember(Name = "page")]
        [System.Xml.Serialization.XmlElement("page")]
        public int Page { get; set; }

        /// <summary>
        /// Location x
        /// </summary>
        [DataMember(Name = "locationX")]
        [System.Xml.Serialization.XmlElement("locationX")]
        public double LocationX { get; set; }

        /// <summary>
        /// Location y
        /// </summary>
        [DataMember(Name = "locationY")]
        [System.Xml.Serialization.XmlElement("locationY")]
        public double LocationY { get; set; }

        /// <summary>
        /// Location width
        /// </summary>
        [DataMember(Name = "locationWidth")]
        [System.Xml.Serialization.XmlElement("locationWidth")]
        public double LocationWidth { get; set; }

        /// <summary>
        /// Location height
        /// </summary>
        [DataMember(Name = "locationHeight")]
        [System.Xml.Serialization.XmlElement("locationHeight")]
        public double LocationHeight { get; set; }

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
        /// Font underline
        /// </summary>
        [DataMember(Name = "fontUnderline")]
        [System.Xml.Serialization.XmlElement("fontUnderline")]
        public bool FontUnderline { get; set; }

        /// <summary>
        /// Align
        /// </summary>
        [DataMember(Name = "align")]
        [System.Xml.Serialization.XmlElement("align")]
        public byte Align { get; set; }
    }
}
