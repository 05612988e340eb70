/*
 * Response envelope for a signature listing, typed with SignatureSignaturesResult and rooted at
 * signature_signatures_response in no XML namespace.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [XmlRoot("signature_signatures_response", Namespace = "")]
    [DataContract(Name = "signature_signatures_response")]
    public class SignatureSignaturesResponse : Response<SignatureSignaturesResult>
    {
        public SignatureSignaturesResponse()
        {
            
        }
    }
}
