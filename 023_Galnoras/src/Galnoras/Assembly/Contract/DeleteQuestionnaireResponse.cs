/*
 * Response envelope for a single questionnaire deletion, serialized under the root
 * deletequestionnaire_response with no XML namespace, wrapping a DeleteQuestionnaireResult.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "deletequestionnaire_response")]
	[XmlRoot("deletequestionnaire_response", Namespace = "")]
	public class DeleteQuestionnaireResponse : Api.Contract.Response<DeleteQuestionnaireResult>
	{
		public DeleteQuestionnaireResponse()
		{ }
	}
}
