/*
 * Result payload listing the participants of one form.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{

    [DataContract]
    public class SignatureFormParticipantsResult : Result
    {
        public SignatureFormParticipantsResult()
        {

        }

        [DataMember(Name = "formId")]
        [XmlElement("formId")]
        public string FormId { get; set; }

        /// <summary>
        /// The wrapper and the items share one name, so XmlSerializer writes participants elements
        /// nested inside a participants element.
        /// </summary>
        [DataMember(Name = "participants")]
        [XmlArrayItem("participants")]
        [XmlArray("participants")]
        public SignatureFormParticipantInfo[] Participants { get; set; }
    }
}
