/*
 * Response envelope for one questionnaire execution, serialized as getqexec_response with no XML
 * namespace around a GetQuestionnaireExecutionResult.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "getqexec_response")]
	[XmlRoot("getqexec_response", Namespace = "")]
	public class GetQuestionnaireExecutionResponse : Api.Contract.Response<GetQuestionnaireExecutionResult>
	{
		public GetQuestionnaireExecutionResponse()
		{ }
	}
}
