/*
 * Defines the createquestionnaire_response envelope, whose result returns the questionnaire's
 * decimal id and guid along with an adjusted name.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
    [DataContract(Name = "createquestionnaire_response")]
    [XmlRoot("createquestionnaire_response", Namespace = "")]
    public class CreateQuestionnaireResponse : Api.Contract.Response<CreateQuestionnaireResult>
    {
    }

    [DataContract]
    public class CreateQuestionnaireResult : Api.Contract.Result
    {
        /// <summary>
        /// Uses the same wire names as the matching members of AddDocumentQuestionnaireResult.
        /// </summary>
        [DataMember(Name = "questionnaire_id")]
        [XmlElement("questionnaire_id")]
        public decimal QuestionnaireId { get; set; }

        [DataMember(Name = "questionnaire_guid")]
        [XmlElement("questionnaire_guid")]
        public string QuestionnaireGuid { get; set; }

        /// <summary>
        /// Null when the payload omits it.
        /// </summary>
        [DataMember(Name = "adjusted_name")]
        [XmlElement("adjusted_name")]
        public string AdjustedName { get; set; }
    }
}
