using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Contains answer information.
    /// </summary>
    [DataContract(Name = "answer")]
    public class AnswerInfo
    {
        /// <summary>
        /// Gets or sets the text of the answer.
        /// </summary>
        /// <value>
        /// The answer text.
        /// </value>
        [DataMember(Name = "text")]
        [XmlElement("text")]
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the value of the answer.
        /// </summary>
        /// <value>
        /// The value of the answer.
        /// </value>
        [DataMember(Name = "value")]
        [XmlElement("value")]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the ordinal of the answer.
        /// </summary>
        /// <value>
        /// The ordinal of the answer.
        /// </value>
        [DataMember(Name = "ordinal")]
        [XmlElement("ordinal")]
        public int Ordinal { get; set; }
    }
}
