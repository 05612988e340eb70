using Galnoras.Api.Contract;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Class for holding options for template editor field.
    /// </summary>
    [DataContract(Name = "fieldOption")]
    public class TemplateEditorFieldOption
    {
        /// <summary>
        /// Option name/value.
        /// </summary>
        [XmlElement("name")]
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Option rectangle.
        /// </summary>
        [XmlElement("rect")]
        [DataMember(Name = "rect")]
        public Rectangle? Rect { get; set; }
    }
}
