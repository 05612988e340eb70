namespace Galnoras.Api.Contract.Signature
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Signature signature_sign_document_field_location_settings
    /// </summary>
    [DataContract(Name = "public_signature_sign_document_field_location_settings")]
    public class SignatureSignFieldLocationSettingsInfo
    {
        #region Public Properties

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
        public decimal LocationX { get; set; }

        /// <summary>
        /// Location y
        /// </summary>
        [DataMember(Name = "locationY")]
        [System.Xml.Serialization.XmlElement("locationY")]
        public decimal LocationY { get; set; }

        /// <summary>
        /// Location width
        /// </summary>
        [DataMember(Name = "locationWidth")]
        [System.Xml.Serialization.XmlElement("locationWidth")]
        public decimal LocationWidth { get; set; }

        /// <summary>
        /// Location height
        /// </summary>
        [DataMember(Name = "locationHeight")]
        [System.Xml.Serialization.XmlElement("locationHeight")]
        public decimal LocationHeight { get; set; }

        /// <summary>
        /// Font name
        /// </summary>
        [DataMember(Name = "fontName")]
        [System.Xml.Serialization.XmlElement("fontName")]
        public string FontName { get; set; }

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
        /// Font color
        /// </summary>
        [DataMember(Name = "fontColor")]
        [System.Xml.Serialization.XmlElement("fontColor")]
        public string FontColor { get; set; }

        /// <summary>
        /// Gets or sets Alignment.
        /// </summary>
        [DataMember(Name = "alignment")]
        [System.Xml.Serialization.XmlElement("alignment")]
        public int Alignment { get; set; }

        #endregion
    }
}
