/*
 * Defines the delcollector_response envelope for one collector; the result carries the
 * questionnaire id and the collector id as decimals.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
    [DataContract(Name = "delcollector_response")]
    [XmlRoot("delcollector_response", Namespace = "")]
    public class DeleteQuestionnaireCollectorResponse : Api.Contract.Response<DeleteQuestionnaireCollectorResult>
    {
    }

    [DataContract]
    public class DeleteQuestionnaireCollectorResult : Api.Contract.Result
    {
        /// <summary>
        /// Either id reads as 0 when the payload leaves it out.
        /// </summary>
        [DataMember(Name = "questionnaire_id")]
        [XmlElement("questionnaire_id")]
        public decimal QuestionnaireId { get; set; }

        [DataMember(Name = "collector_id")]
        [XmlElement("collector_id")]
        public decimal CollectorId { get; set; }
    }
}
