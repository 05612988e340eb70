/*
 * Response envelope for a list of forms, typed with SignatureFormsResult and rooted at
 * signature_forms_response in no XML namespace.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{

    [XmlRoot("signature_forms_response", Namespace = "")]
    [DataContract(Name = "signature_forms_response")]
    public class SignatureFormsResponse : Response<SignatureFormsResult>
    {
        public SignatureFormsResponse()
        {

        }
    }
}
