/*
 * Response envelope for a collector's style, serialized as getcollectorstyle_response with no XML
 * namespace and wrapping a GetQuestionnaireCollectorStyleResult.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "getcollectorstyle_response")]
	[XmlRoot("getcollectorstyle_response", Namespace = "")]
	public class GetQuestionnaireCollectorStyleResponse : Api.Contract.Response<GetQuestionnaireCollectorStyleResult>
	{
		public GetQuestionnaireCollectorStyleResponse()
		{ }
	}
}
