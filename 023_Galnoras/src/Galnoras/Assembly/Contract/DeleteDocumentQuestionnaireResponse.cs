/*
 * Defines the deldocquestionnaire_response envelope; its result identifies the document and the
 * questionnaire involved by decimal id.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
    [DataContract(Name = "deldocquestionnaire_response")]
    [XmlRoot("deldocquestionnaire_response", Namespace = "")]
    public class DeleteDocumentQuestionnaireResponse : Api.Contract.Response<DeleteDocumentQuestionnaireResult>
    {
    }

    [DataContract]
    public class DeleteDocumentQuestionnaireResult : Api.Contract.Result
    {
        /// <summary>
        /// Both ids are non-nullable decimals, so a missing element deserializes to 0, not null.
        /// </summary>
        [XmlElement("document_id")]
        [DataMember(Name = "document_id")]
        public decimal DocumentId { get; set; }

        [DataMember(Name = "questionnaire_id")]
        [XmlElement("questionnaire_id")]
        public decimal QuestionnaireId { get; set; }
    }
}
