/*
 * Result of deleting a list of questionnaires, carrying the affected ids and any error messages as
 * two string arrays on top of the base result type.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract]
	public class DeleteQuestionnaireListResult : Galnoras.Api.Contract.Result
	{
		public DeleteQuestionnaireListResult()
		{ }

		[XmlArray("questionnaires")]
		[XmlArrayItem("questionnaire_id")]
		[DataMember(Name = "questionnaires")]
		public string[] QuestionnaireIds { get; set; }

		[XmlArray("errors")]
		[XmlArrayItem("error")]
		[DataMember(Name = "errors")]
		public string[] Errors { get; set; }
	}
}
