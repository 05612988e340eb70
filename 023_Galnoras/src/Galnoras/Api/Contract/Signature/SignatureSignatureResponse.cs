/*
 * Response envelope for a single signature, typed with SignatureSignatureResult and rooted at
 * signature_signature_response in no XML namespace.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [XmlRoot("signature_signature_response", Namespace = "")]
    [DataContract(Name = "signature_signature_response")]
    public class SignatureSignatureResponse : Response<SignatureSignatureResult>
    {
        public SignatureSignatureResponse()
        {
           
        }
    }
}
