using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Class for holding basic info about a questionnaire page
    /// Conains array of Galnoras.Assembly.Data.QuestionInfo
    /// </summary>
    [DataContract]
    public class QuestionnairePageInfo
    {
        /// <summary>
        /// Questionnaire page number
        /// </summary>
        [DataMember(Name = "number")]
        [XmlElement("number")]
        public byte Number { get; set; }

        /// <summary>
        /// Questionnaire page title
        /// </summary>
        [XmlElement("title")]
        [DataMember(Name = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Questionnaire page questions
        /// </summary>
        [DataMember(Name = "questions")]
        [XmlArrayItem("question")]
        [XmlArray("questions")]
        public QuestionInfo[] Questions { get; set; }
    }
}
