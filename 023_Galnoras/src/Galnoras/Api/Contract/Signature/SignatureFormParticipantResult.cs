/*
 * Result payload that names a form and carries one participant of it as a nested participant
 * element.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [DataContract]
    public class SignatureFormParticipantResult : Result
    {
        public SignatureFormParticipantResult()
        {

        }

        [XmlElement("formId")]
        [DataMember(Name = "formId")]
        public string FormId { get; set; }

        /// <summary>
        /// Holds a single participant; SignatureFormParticipantsResult carries the array form.
        /// </summary>
        [DataMember(Name = "participant")]
        [XmlElement("participant")]
        public SignatureFormParticipantInfo Participant { get; set; }
    }
}
