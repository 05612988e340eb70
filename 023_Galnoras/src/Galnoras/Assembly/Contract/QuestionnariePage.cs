/*
 * Titled page of QuestionnarieField entries; XmlElement on the array makes XML repeat one fields
 * element per entry, with no wrapper.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "questionnaire_page")]
	public class QuestionnariePage
	{
		public QuestionnariePage()
		{ }

		[XmlElement("title")]
		[DataMember(Name = "title")]
		public string Title { get; set; }

		[XmlElement("fields")]
		[DataMember(Name = "fields", IsRequired = false)]
		public QuestionnarieField[] Fields { get; set; }
	}
}
