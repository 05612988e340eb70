/*
 * Defines the delcollector_response envelope for one execution; the result gives the collector id
 * and the execution id as decimals.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
    /// <summary>
    /// The root name matches the collector delete responses, so the deserializing type decides
    /// which result is read.
    /// </summary>
    [DataContract(Name = "delcollector_response")]
    [XmlRoot("delcollector_response", Namespace = "")]
    public class DeleteQuestionnaireExecutionResponse : Api.Contract.Response<DeleteQuestionnaireExecutionResult>
    {
    }

    [DataContract]
    public class DeleteQuestionnaireExecutionResult : Api.Contract.Result
    {
        [XmlElement("collector_id")]
        [DataMember(Name = "collector_id")]
        public decimal CollectorId { get; set; }

        [DataMember(Name = "execution_id")]
        [XmlElement("execution_id")]
        public decimal ExecutionId { get; set; }
    }
}
