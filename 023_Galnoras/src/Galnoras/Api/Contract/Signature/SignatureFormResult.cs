/*
 * Result payload holding one SignatureFormInfo, written as a form element by either serializer.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [DataContract]
    public class SignatureFormResult : Result
    {
        public SignatureFormResult()
        {            
        }

        [DataMember(Name = "form")]
        [XmlElement("form")]
        public SignatureFormInfo Form { get; set; }
    }
}
