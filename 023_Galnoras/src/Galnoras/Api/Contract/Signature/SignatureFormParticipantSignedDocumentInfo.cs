/*
 * Reference to one document a participant signed: a display name plus the document's identifier,
 * both plain strings with no validation here. Each instance appears as a signedDocuments element
 * inside SignatureFormParticipantInfo.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    [DataContract(Name = "signature_form_participant_signed_document_info")]
    public class SignatureFormParticipantSignedDocumentInfo
    {
        public SignatureFormParticipantSignedDocumentInfo()
        {
          
        }

        [XmlElement("name")]
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "documentGuid")]
        [XmlElement("documentGuid")]
        public string DocumentGuid { get; set; }
    }
}
