/*
 * Response envelope for a list of form participants, typed with SignatureFormParticipantsResult
 * and rooted at signature_form_participants_response in no XML namespace.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{

    [DataContract(Name = "signature_form_participants_response")]
    [XmlRoot("signature_form_participants_response", Namespace = "")]
    public class SignatureFormParticipantsResponse : Response<SignatureFormParticipantsResult>
    {
        public SignatureFormParticipantsResponse()
        {

        }
    }
}
