/*
 * Response envelope for a questionnaire list, serialized as docquestionnaires_response with no XML
 * namespace and wrapping a GetQuestionnairesResult.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "docquestionnaires_response")]
	[XmlRoot("docquestionnaires_response", Namespace = "")]
	public class GetQuestionnairesResponse : Api.Contract.Response<GetQuestionnairesResult>
	{
		public GetQuestionnairesResponse()
		{}
	}
}
