/*
 * Result payload holding one SignatureSignatureInfo, written as a signature element by both
 * serializers.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [DataContract]
    public class SignatureSignatureResult : Result
    {
        public SignatureSignatureResult()
        {            
        }

        [DataMember(Name = "signature")]
        [XmlElement("signature")]
        public SignatureSignatureInfo Signature { get; set; }
    }
}
