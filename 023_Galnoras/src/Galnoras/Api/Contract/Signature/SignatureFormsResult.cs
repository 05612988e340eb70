/*
 * Result payload of a form listing: a count and the forms, with forms items nested in a forms
 * wrapper.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [DataContract]
    public class SignatureFormsResult : Result
    {
        public SignatureFormsResult()
        {
            
        }

        /// <summary>
        /// Count is set on its own; nothing here keeps it equal to the length of Forms.
        /// </summary>
        [DataMember(Name = "count")]
        [XmlElement("count")]
        public int Count { get; set; }

        [XmlArrayItem("forms")]
        [DataMember(Name = "forms")]
        [XmlArray("forms")]
        public SignatureFormInfo[] Forms { get; set; }
    }
}
