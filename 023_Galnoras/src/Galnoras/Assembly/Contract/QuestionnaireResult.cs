/*
 * Returns a questionnaire's decimal id together with its pages, each a QuestionnariePage, without
 * deriving from the API base result type.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
	[DataContract]
	public class QuestionnaireResult
	{
		public QuestionnaireResult()
		{}

		[XmlElement("questionnaire_id")]
		[DataMember(Name = "questionnaire_id")]
		public decimal QuestionnaireId { get; set; }

		[XmlElement("pages")]
		[DataMember(Name = "pages")]
		public QuestionnariePage[] Pages { get; set; }
	}
}
