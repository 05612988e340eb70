/*
 * Defines the adddocquestionnaire_response envelope and its result, which carries the document and
 * questionnaire decimal ids plus the questionnaire guid and an adjusted name.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
    [DataContract(Name = "adddocquestionnaire_response")]
    [XmlRoot("adddocquestionnaire_response", Namespace = "")]
    public class AddDocumentQuestionnaireResponse : Api.Contract.Response<AddDocumentQuestionnaireResult>
    {
    }

    [DataContract]
    public class AddDocumentQuestionnaireResult : Api.Contract.Result
    {
        /// <summary>
        /// The ids are decimals and default to 0 when absent; the two strings default to null.
        /// </summary>
        [XmlElement("document_id")]
        [DataMember(Name = "document_id")]
        public decimal DocumentId { get; set; }

        [XmlElement("questionnaire_id")]
        [DataMember(Name = "questionnaire_id")]
        public decimal QuestionnaireId { get; set; }

        [DataMember(Name = "questionnaire_guid")]
        [XmlElement("questionnaire_guid")]
        public string QuestionnaireGuid { get; set; }

        [XmlElement("adjusted_name")]
        [DataMember(Name = "adjusted_name")]
        public string AdjustedName { get; set; }
    }
}
