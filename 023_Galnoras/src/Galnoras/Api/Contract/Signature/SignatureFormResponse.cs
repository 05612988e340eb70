/*
 * Response envelope for a single form, typed with SignatureFormResult and rooted at
 * signature_form_response in no XML namespace.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [XmlRoot("signature_form_response", Namespace = "")]
    [DataContract(Name = "signature_form_response")]
    public class SignatureFormResponse : Response<SignatureFormResult>
    {
        public SignatureFormResponse()
        {
            
        }
    }
}
