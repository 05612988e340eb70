/*
 * Result returning a QuestionnaireInfo and a QuestionnaireExecutionInfo side by side, under the
 * questionnaire and execution names in both serializers.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
	[DataContract]
	public class GetQuestionnaireExecutionResult : Api.Contract.Result
	{
		public GetQuestionnaireExecutionResult()
		{ }

		[XmlElement("questionnaire")]
		[DataMember(Name = "questionnaire")]
		public QuestionnaireInfo Questionnaire { get; set; }

		[XmlElement("execution")]
		[DataMember(Name = "execution")]
		public QuestionnaireExecutionInfo Execution { get; set; }
	}
}
