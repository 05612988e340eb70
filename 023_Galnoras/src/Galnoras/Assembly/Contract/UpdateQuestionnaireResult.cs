using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Api.Contract;

namespace Galnoras.Assembly.Contract
{
    /// <summary>
    /// Represents update questionnaire result.
    /// </summary>
    [DataContract]
    public class UpdateQuestionnaireResult : Result
    {
        /// <summary>
        /// Gets or sets the identifier of the questionnaire.
        /// </summary>
        /// <value>
        /// The questionnaire identifier.
        /// </value>
        [XmlElement("questionnaire_id")]
        [DataMember(Name = "questionnaire_id")]
        public decimal QuestionnaireId { get; set; }
    }
}
