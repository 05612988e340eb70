/*
 * Result listing executions under a questionnaire guid; in XML the array becomes an executions
 * element with one execution child per QuestionnaireExecutionInfo entry.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
	[DataContract]
	public class GetQuestionnaireExecutionsResult : Api.Contract.Result
	{
		public GetQuestionnaireExecutionsResult()
		{ }

		[XmlElement("questionnaire_guid")]
		[DataMember(Name = "questionnaire_guid")]
		public string QuestionnaireGuid { get; set; }

		[XmlArray("executions")]
		[XmlArrayItem("execution")]
		[DataMember(Name = "executions")]
		public QuestionnaireExecutionInfo[] Executions { get; set; }
	}
}
