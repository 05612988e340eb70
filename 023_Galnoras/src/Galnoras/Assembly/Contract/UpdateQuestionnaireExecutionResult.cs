using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Api.Contract;

namespace Galnoras.Assembly.Contract
{
    /// <summary>
    /// Represents update questionnaire execution result.
    /// </summary>
    [DataContract]
    public class UpdateQuestionnaireExecutionResult : Result
    {
        /// <summary>
        /// Gets or sets the identifier of the questionnaire execution.
        /// </summary>
        /// <value>
        /// The execution identifier.
        /// </value>
        [DataMember(Name="execution_id")]
        [XmlElement("execution_id")]
        public decimal ExecutionId { get; set; }
    }
}
