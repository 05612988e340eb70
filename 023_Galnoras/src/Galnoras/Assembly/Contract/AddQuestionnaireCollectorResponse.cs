/*
 * Defines the addcollector_response envelope, whose result gives the questionnaire id plus the
 * collector's decimal id and string guid.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
    /// <summary>
    /// The collector style response uses the same root name, so the root element alone does not
    /// tell the two apart.
    /// </summary>
    [DataContract(Name = "addcollector_response")]
    [XmlRoot("addcollector_response", Namespace = "")]
    public class AddQuestionnaireCollectorResponse : Api.Contract.Response<AddQuestionnaireCollectorResult>
    {
    }

    [DataContract]
    public class AddQuestionnaireCollectorResult : Api.Contract.Result
    {
        [XmlElement("questionnaire_id")]
        [DataMember(Name = "questionnaire_id")]
        public decimal QuestionnaireId { get; set; }

        [DataMember(Name = "collector_id")]
        [XmlElement("collector_id")]
        public decimal CollectorId { get; set; }

        [DataMember(Name = "collector_guid")]
        [XmlElement("collector_guid")]
        public string CollectorGuid { get; set; }
    }
}
