/*
 * Response envelope for a role listing, typed with SignatureRolesResult and rooted at
 * signature_roles_response in no XML namespace.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    
    [XmlRoot("signature_roles_response", Namespace = "")]
    [DataContract(Name = "signature_roles_response")]
    public class SignatureRolesResponse : Response<SignatureRolesResult>
    {
        public SignatureRolesResponse()
        {

        }
    }
}
