using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Api.Contract;
using Galnoras.Common;

namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Contains questionnaire information.
    /// </summary>
    [DataContract(Name = "questionnaire"), XmlRoot("questionnaire")]
    public class QuestionnaireInfo : QuestionnaireMetadata
    {
        /// <summary>
        /// Gets or sets the resolved execution count - executions with status "Completed" or "Rejected".
        /// </summary>
        /// <value>
        /// The execution count.
        /// </value>
        [DataMember(Name = "resolved_executions")]
        [XmlElement("resolved_executions")]
        public int ResolvedExecutionCount { get; set; }

        /// <summary>
        /// Gets or sets the pages of the questionnaire.
        /// </summary>
        /// <value>
        /// The pages of the questionnaire.
        /// </value>
        [DataMember(Name = "pages")]
        [XmlArray("pages"), XmlArrayItem("pages")]
        public QuestionnairePageInfo[] Pages { get; set; }
        
        /// <summary>
        /// Gets or sets the document ids provided as questionnaire answers.
        /// </summary>
        /// <value>
        /// The document ids.
        /// </value>
        [DataMember(Name = "document_ids")]
        [XmlArrayItem("id")]
        [XmlArray("document_ids")]
        public string[] DocumentIds { get; set; }

        /// <summary>
        /// Gets or sets the formats in which the result is required.
        /// </summary>
        /// <value>
        /// The formats.
        /// </value>
        [DataMember(Name = "formats")]
        [XmlArray("formats")]
        [XmlArrayItem("format")]
        public string[] Formats { get; set; }
    }
}
