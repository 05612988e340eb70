using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents signature templates result
    /// </summary>
    [DataContract]
    public class SignatureTemplatesResult : Result
    {
        /// <summary>
        /// Templates
        /// </summary>
        [DataMember(Name = "templates")]
        [XmlArray("templates")]
        [XmlArrayItem("template")]
        public SignatureTemplateInfo[] Templates { get; set; }
        /// <summary>
        /// Templates count
        /// </summary>
        [DataMember(Name = "templatesCount")]
        [XmlElement(ElementName="templatesCount")]
        public int TemplatesCount { get; set; }
    }
}
