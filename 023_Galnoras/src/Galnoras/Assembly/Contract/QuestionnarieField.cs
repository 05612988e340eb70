/*
 * Field entry rooted at questionnaire_field in the data contract; type and question are marked
 * IsRequired = false explicitly, which matches the default that name also gets.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "questionnaire_field")]
	public class QuestionnarieField
	{
		public QuestionnarieField()
		{}

		[XmlElement("name")]
		[DataMember(Name = "name")]
		public string Name { get; set; }

		[XmlElement("type")]
		[DataMember(Name = "type", IsRequired = false)]
		public string Type { get; set; }

		[XmlElement("question")]
		[DataMember(Name = "question", IsRequired = false)]
		public QuestionnarieQuestion Question { get; set; }
	}
}
