/*
 * Holds optional visual styling for a template editor field; each property carries matching XML
 * element and data-contract member names, so both serializers produce the same keys.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Class for holding fiel style for template editor fields.
    /// </summary>
    [DataContract]
    public class TemplateEditorFieldStyle
    {
        [XmlElement("fontName")]
        [DataMember(Name = "fontName")]
        public string FontName { get; set; }

        /// <summary>
        /// Nullable, so an absent size stays null instead of becoming 0; the same holds for
        /// BorderWidth and TextAlignment.
        /// </summary>
        [XmlElement("fontSize")]
        [DataMember(Name = "fontSize")]
        public int? FontSize { get; set; }

        [DataMember(Name = "color")]
        [XmlElement("color")]
        public string Color { get; set; }

        /// <summary>
        /// Colors are plain strings, and no format is checked here.
        /// </summary>
        [DataMember(Name = "backgroundColor")]
        [XmlElement("backgroundColor")]
        public string BackgroundColor { get; set; }

        [DataMember(Name = "borderWidth")]
        [XmlElement("borderWidth")]
        public int? BorderWidth { get; set; }

        [XmlElement("borderColor")]
        [DataMember(Name = "borderColor")]
        public string BorderColor { get; set; }

        [DataMember(Name = "textAlignment")]
        [XmlElement("textAlignment")]
        public TemplateEditorFieldAlignment? TextAlignment { get; set; }
    }
}
