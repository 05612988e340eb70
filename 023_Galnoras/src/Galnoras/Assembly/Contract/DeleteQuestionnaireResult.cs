/*
 * Result of a single questionnaire deletion, reporting its id as a decimal under questionnaire_id
 * in both serializers.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract]
	public class DeleteQuestionnaireResult : Api.Contract.Result
	{
		public DeleteQuestionnaireResult()
		{
		}

		[XmlElement("questionnaire_id")]
		[DataMember(Name = "questionnaire_id")]
		public decimal QuestionnaireId { get; set; }
	}
}
