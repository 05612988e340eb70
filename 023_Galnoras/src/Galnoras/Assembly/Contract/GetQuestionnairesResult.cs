/*
 * Result listing questionnaires as QuestionnaireInfo entries with an int total count, and the base
 * of GetDocumentQuestionnairesResult.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
	[DataContract]
	public class GetQuestionnairesResult : Api.Contract.Result
	{
		public GetQuestionnairesResult()
		{ }

		[XmlArray("questionnaires")]
		[XmlArrayItem("questionnaire")]
		[DataMember(Name = "questionnaires")]
		public QuestionnaireInfo[] Questionnaires { get; set; }

		/// <summary>
		/// This count is set independently of the array, and nothing here ties it to
		/// Questionnaires.Length.
		/// </summary>
		[XmlElement("totalCount")]
		[DataMember(Name = "totalCount")]
		public int TotalCount { get; set; }
	}
}
