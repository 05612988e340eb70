using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Api.Contract;

namespace Galnoras.Assembly.Contract
{
    /// <summary>
    /// Represents update questionnaire collector result.
    /// </summary>
    [DataContract]
    public class UpdateQuestionnaireCollectorResult : Result
    {
        /// <summary>
        /// Gets or sets the collector identifier.
        /// </summary>
        /// <value>
        /// The collector identifier.
        /// </value>
        [DataMember(Name="collector_id")]
        [XmlElement("collector_id")]
        public decimal CollectorId { get; set; }
    }
}
