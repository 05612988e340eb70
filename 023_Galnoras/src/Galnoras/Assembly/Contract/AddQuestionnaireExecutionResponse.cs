/*
 * Defines the addqexec_response envelope; its result names the collector and the execution by
 * decimal id and gives the execution's string guid.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
    [DataContract(Name = "addqexec_response")]
    [XmlRoot("addqexec_response", Namespace = "")]
    public class AddQuestionnaireExecutionResponse : Api.Contract.Response<AddQuestionnaireExecutionResult>
    {
    }

    [DataContract]
    public class AddQuestionnaireExecutionResult : Api.Contract.Result
    {
        /// <summary>
        /// The ids default to 0 and the guid to null when they are missing from the payload.
        /// </summary>
        [XmlElement("collector_id")]
        [DataMember(Name = "collector_id")]
        public decimal CollectorId { get; set; }

        [XmlElement("execution_id")]
        [DataMember(Name = "execution_id")]
        public decimal ExecutionId { get; set; }

        [XmlElement("execution_guid")]
        [DataMember(Name = "execution_guid")]
        public string ExecutionGuid { get; set; }
    }
}
