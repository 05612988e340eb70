/*
 * Response envelope for questionnaire metadata, serialized as questionnaire_response with no XML
 * namespace and wrapping a GetQuestionnaireMetadataResult.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "questionnaire_response")]
	[XmlRoot("questionnaire_response", Namespace = "")]
	public class GetQuestionnaireMetadataResponse : Api.Contract.Response<GetQuestionnaireMetadataResult>
	{
		public GetQuestionnaireMetadataResponse()
		{ }
	}
}
