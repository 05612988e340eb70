using System.Xml.Serialization;

namespace GalnoRas.Annotation.Domain
{
    /// <summary>
    /// Describes text field information like text, fonts and font size.
    /// </summary>
    public class TextFieldInfo
    {
        /// <summary>
        /// Text of the text field (custom text, entered by the user).
        /// </summary>
        [XmlElement("fieldText")]
        public string FieldText { 
            get; 
            set; }

        /// <summary>
        /// Font family name.
        /// </summary>
        [XmlElement("fontFamily")]
        public string FontFamily { 
            // Free text; nothing here ties it to an available font.
            get;
            set; }

        /// <summary>
        ///  Size of font in points.
        /// </summary>
        [XmlElement("fontSize")]
        public double? FontSize { 
            // Nullable, so null means no size was set, while fractional sizes such as 10.5 remain
            // possible.
            get;
            set; }
    }
}
