/*
 * Response envelope carrying SignatureFormResourcesResult, rooted at
 * signature_form_resources_response with no XML namespace.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    
    [XmlRoot("signature_form_resources_response", Namespace = "")]
    [DataContract(Name = "signature_form_resources_response")]
    public class SignatureFormResourcesResponse : Response<SignatureFormResourcesResult>
    {
        public SignatureFormResourcesResponse()
        {

        }
    }
}
