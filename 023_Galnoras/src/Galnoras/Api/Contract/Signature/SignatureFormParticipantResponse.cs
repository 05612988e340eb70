/*
 * Response envelope whose result is a SignatureFormParticipantResult, with XML root
 * signature_form_participant_response in no namespace.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [XmlRoot("signature_form_participant_response", Namespace = "")]
    [DataContract(Name = "signature_form_participant_response")]
    public class SignatureFormParticipantResponse : Response<SignatureFormParticipantResult>
    {
        public SignatureFormParticipantResponse()
        {

        }
    }
}
