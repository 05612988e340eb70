/*
 * Response envelope for listing collectors, serialized as getcollectors_response with no XML
 * namespace and wrapping a GetQuestionnaireCollectorsResult.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "getcollectors_response")]
	[XmlRoot("getcollectors_response", Namespace = "")]
	public class GetQuestionnaireCollectorsResponse : Api.Contract.Response<GetQuestionnaireCollectorsResult>
	{
		public GetQuestionnaireCollectorsResponse()
		{ }
	}
}
