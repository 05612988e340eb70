/*
 * Response envelope for one predefined list, typed with SignaturePredefinedListResult and rooted
 * at signature_predefined_list_response in no XML namespace.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [XmlRoot("signature_predefined_list_response", Namespace = "")]
    [DataContract(Name = "signature_predefined_list_response")]
    public class SignaturePredefinedListResponse : Response<SignaturePredefinedListResult>
    {
        public SignaturePredefinedListResponse()
        {

        }
    }
}
