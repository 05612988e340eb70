using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Contains answer conditions.
    /// </summary>
    [DataContract(Name = "condition")]
    public class ConditionInfo
    {
        /// <summary>
        /// Gets or sets the field id of the question to display.
        /// </summary>
        /// <value>
        /// The question field id.
        /// </value>
        [DataMember(Name = "fieldId")]
        [XmlElement("fieldId")]
        public string FieldId { get; set; }

        /// <summary>
        /// Gets or sets the page id of the question to display.
        /// </summary>
        /// <value>
        /// The question page id.
        /// </value>
        [DataMember(Name = "pageId")]
        [XmlElement("pageId")]
        public byte PageId { get; set; }

        /// <summary>
        /// Gets or sets the answer id of the answer to use.
        /// </summary>
        /// <value>
        /// The answer id.
        /// </value>
        [DataMember(Name = "answerId")]
        [XmlElement("answerId")]
        public string AnswerId { get; set; }

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>
        /// The action.
        /// </value>
        [DataMember(Name = "action")]
        [XmlElement("action")]
        public ConditionAction ConditionAction { get; set; }

        /// <summary>
        /// Gets or sets the conditions operator.
        /// </summary>
        /// <value>
        /// The conditions operator.
        /// </value>
        [DataMember(Name = "operator")]
        [XmlElement("operator")]
        public ConditionType ConditionType { get; set; }

        /// <summary>
        /// Gets or sets the condition comparer.
        /// </summary>
        /// <value>
        /// The condition comparer.
        /// </value>
        [DataMember(Name = "operatorComparer")]
        [XmlElement("operatorComparer")]
        public string ConditionComparer { get; set; }
    }
}
