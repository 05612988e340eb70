using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents signature template result
    /// </summary>
    [DataContract]
    public class SignatureTemplateResult : Result
    {
        /// <summary>
        /// Template
        /// </summary>
        [DataMember(Name = "template")]
        [XmlElement(ElementName="template")]
        public SignatureTemplateInfo Template { get; set; }
    }
}
