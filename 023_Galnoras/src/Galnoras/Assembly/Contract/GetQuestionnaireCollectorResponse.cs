/*
 * Response envelope for one questionnaire collector, serialized as getcollector_response with no
 * XML namespace and wrapping a GetQuestionnaireCollectorResult.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "getcollector_response")]
	[XmlRoot("getcollector_response", Namespace = "")]
	public class GetQuestionnaireCollectorResponse : Api.Contract.Response<GetQuestionnaireCollectorResult>
	{
		public GetQuestionnaireCollectorResponse()
		{ }
	}
}
