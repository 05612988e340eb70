using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Api.Contract;

namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Contains question information.
    /// </summary>
    [DataContract(Name = "question")]
    public class QuestionInfo
    {
        /// <summary>
        /// Gets or sets the field name.
        /// </summary>
        /// <value>
        /// The field name.
        /// </value>
        [DataMember(Name = "field")]
        [XmlElement("field")]
        public string Field { get; set; }

        /// <summary>
        /// Gets or sets the text of the question.
        /// </summary>
        /// <value>
        /// The text of the question.
        /// </value>
        [DataMember(Name = "text")]
        [XmlElement("text")]
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets default answer.
        /// </summary>
        /// <value>
        /// Default answer.
        /// </value>
        [DataMember(Name = "def_answer")]
        [XmlElement("def_answer")]
        public string DefAnswer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the question is required.
        /// </summary>
        /// <value>
        /// <c>true</c> if question is required; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "required")]
        [XmlElement("required")]
        public bool IsRequred { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the question is disabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if question is disabled; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "disabled")]
        [XmlElement("disabled")]
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Gets or sets the question type.
        /// </summary>
        /// <value>
        /// The type of the question.
        /// </value>
        [DataMember(Name = "type")]
        [XmlElement("type")]
        public QuestionType Type { get; set; }

        /// <summary>
        /// Gets or sets the available answers.
        /// </summary>
        /// <value>
        /// The available answers.
        /// </value>
        [DataMember(Name = "answers")]
        [XmlArrayItem("answer")]
        [XmlArray("answers")]
        public AnswerInfo[] Answers { get; set; }

        /// <summary>
        /// Gets or sets operations conditions.
        /// </summary>
        /// <value>
        /// Operations conditions.
        /// </value>
        [DataMember(Name = "conditions")]
        [XmlArray("conditions"), XmlArrayItem("condition")]
        public ConditionInfo[] Conditions { get; set; }

        /// <summary>
        /// Gets or sets the acceptable values.
        /// </summary>
        /// <value>
        /// The acceptable values.
        /// </value>
        [DataMember(Name = "acceptableValues")]
        [XmlArrayItem("value")]
        [XmlArray("acceptableValues")]
        public string[] AcceptableValues { get; set; }
        
        /// <summary>
        /// Gets or sets the maximum length of the value.
        /// </summary>
        /// <value>
        /// The maximum length of the value.
        /// </value>
        [DataMember(Name = "max_length")]
        [XmlElement("max_length")]
        public int MaxLength { get; set; }

        /// <summary>
        /// Gets or sets the rectangle.
        /// </summary>
        /// <value>
        /// The rectangle.
        /// </value>
        [DataMember(Name = "rect")]
        [XmlElement("rect")]
        public Rectangle? Rect { get; set; }

        /// <summary>
        /// Gets or sets the name of the region.
        /// </summary>
        /// <value>
        /// The name of the region.
        /// </value>
        [DataMember(Name = "regionName")]
        [XmlElement("regionName")]
        public string RegionName { get; set; }

        /// <summary>
        /// Gets or sets the additional question info.
        /// </summary>
        /// <value>
        /// The additional question info.
        /// </value>
        [DataMember(Name = "hint")]
        [XmlElement("hint")]
        public string Hint { get; set; }

        /// <summary>
        /// Gets or sets dimensions of a field.
        /// </summary>
        /// <value>
        /// The dimensions.
        /// </value>
        [DataMember(Name = "dimension")]
        [XmlElement("dimension")]
        public FieldDimension? Dimension { get; set; }
    }

}
