/*
 * Result payload that pairs a form identifier with that form's field descriptions. It can be
 * serialized by both DataContractSerializer and XmlSerializer.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [DataContract]
    public class SignatureFormFieldsResult : Result
    {
        public SignatureFormFieldsResult()
        {

        }

        [DataMember(Name = "formId")]
        [XmlElement("formId")]
        public string FormId { get; set; }

        /// <summary>
        /// XmlSerializer writes a fields wrapper element with one field child per entry.
        /// </summary>
        [DataMember(Name = "fields")]
        [XmlArray("fields")]
        [XmlArrayItem("field")]
        public SignatureFormFieldInfo[] Fields { get; set; }
    }
}
