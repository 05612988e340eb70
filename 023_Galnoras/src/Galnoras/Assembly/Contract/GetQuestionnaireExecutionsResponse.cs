/*
 * Response envelope for a list of executions, serialized as getqexec_response with no XML
 * namespace and wrapping a GetQuestionnaireExecutionsResult.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "getqexec_response")]
	[XmlRoot("getqexec_response", Namespace = "")]
	public class GetQuestionnaireExecutionsResponse : Api.Contract.Response<GetQuestionnaireExecutionsResult>
	{
		public GetQuestionnaireExecutionsResponse()
		{ }
	}
}
