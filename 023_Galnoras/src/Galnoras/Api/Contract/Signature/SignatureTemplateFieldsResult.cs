using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents signature template fields result
    /// </summary>
    [DataContract]
    public class SignatureTemplateFieldsResult : Result
    {
        /// <summary>
        /// Id of template
        /// </summary>
        [DataMember(Name = "templateId")]
        [XmlElement(ElementName="templateId")]
        public string TemplateId { get; set; }
        /// <summary>
        /// Fields
        /// </summary>
        [DataMember(Name = "fields")]
        [XmlArray("fields")]
        [XmlArrayItem("field")]
        public SignatureTemplateFieldInfo[] Fields { get; set; }
    }
}
