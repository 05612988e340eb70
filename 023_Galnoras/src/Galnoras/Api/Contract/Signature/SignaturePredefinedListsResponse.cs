/*
 * Response envelope for several predefined lists, typed with SignaturePredefinedListsResult and
 * rooted at signature_predefined_lists_response in no XML namespace.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{

    [XmlRoot("signature_predefined_lists_response", Namespace = "")]
    [DataContract(Name = "signature_predefined_lists_response")]
    public class SignaturePredefinedListsResponse : Response<SignaturePredefinedListsResult>
    {
        public SignaturePredefinedListsResponse()
        {

        }
    }
}
