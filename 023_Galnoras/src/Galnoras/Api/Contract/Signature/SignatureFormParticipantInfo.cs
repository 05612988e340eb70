/*
 * One participant of a signature form: identity, contact details, fill time, status code, comment
 * and the documents that participant signed.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{

    [DataContract(Name = "signature_form_participant_info")]
    public class SignatureFormParticipantInfo
    {
        public SignatureFormParticipantInfo()
        {

        }

        [XmlElement("id")]
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// With XmlElement on the array, each signed document becomes its own signedDocuments
        /// element directly under the participant, without a wrapper.
        /// </summary>
        [DataMember(Name = "signedDocuments")]
        [XmlElement("signedDocuments")]
        public SignatureFormParticipantSignedDocumentInfo[] SignedDocuments { get; set; }

        [XmlElement("fillDateTime")]
        [DataMember(Name = "fillDateTime")]
        public string FillDateTime { get; set; }

        /// <summary>
        /// Short status code; an absent status reads as zero.
        /// </summary>
        [DataMember(Name = "status")]
        [XmlElement("status")]
        public short Status { get; set; }

        [XmlElement("email")]
        [DataMember(Name = "email")]
        public string Email { get; set; }

        [DataMember(Name = "comment")]
        [XmlElement("comment")]
        public string Comment { get; set; }

        [DataMember(Name = "name")]
        [XmlElement("name")]
        public string Name { get; set; }
    }
}
