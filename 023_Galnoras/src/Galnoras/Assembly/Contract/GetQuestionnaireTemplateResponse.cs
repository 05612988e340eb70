/*
 * Response envelope for template editor data, serialized as get_template_editor_response with no
 * XML namespace and wrapping a GetQuestionnaireTemplateResult.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "get_template_editor_response")]
	[XmlRoot("get_template_editor_response", Namespace = "")]
	public class GetQuestionnaireTemplateResponse : Api.Contract.Response<GetQuestionnaireTemplateResult>
	{
		public GetQuestionnaireTemplateResponse()
		{ }
	}
}
