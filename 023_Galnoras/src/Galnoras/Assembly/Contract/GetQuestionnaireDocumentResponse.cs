/*
 * Response envelope for a questionnaire's document, serialized as questionnairedoc_response with
 * no XML namespace and wrapping a GetQuestionnaireDocumentResult.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "questionnairedoc_response")]
	[XmlRoot("questionnairedoc_response", Namespace = "")]
	public class GetQuestionnaireDocumentResponse : Api.Contract.Response<GetQuestionnaireDocumentResult>
	{
		public GetQuestionnaireDocumentResponse()
		{ }
	}
}
