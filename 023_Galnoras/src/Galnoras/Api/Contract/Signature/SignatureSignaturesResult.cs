/*
 * Result payload of a signature listing: a count plus the signatures, which XmlSerializer writes
 * as signature elements inside a signatures wrapper.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [DataContract]
    public class SignatureSignaturesResult : Result
    {
        public SignatureSignaturesResult()
        {
            
        }

        [DataMember(Name = "count")]
        [XmlElement("count")]
        public int Count { get; set; }

        [DataMember(Name = "signatures")]
        [XmlArray("signatures")]
        [XmlArrayItem("signature")]
        public SignatureSignatureInfo[] Signatures { get; set; }
    }
}
