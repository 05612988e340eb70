/*
 * Result identifying a document both by decimal id and by guid string, returned together with a
 * QuestionnaireInfo, each under its own snake-case element name.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
	[DataContract]
	public class GetQuestionnaireDocumentResult : Api.Contract.Result
	{
		public GetQuestionnaireDocumentResult()
		{ }

		[XmlElement("document_id")]
		[DataMember(Name = "document_id")]
		public decimal DocumentId { get; set; }

		[XmlElement("document_guid")]
		[DataMember(Name = "document_guid")]
		public string DocumentGuid { get; set; }

		[XmlElement("questionnaire")]
		[DataMember(Name = "questionnaire")]
		public QuestionnaireInfo Questionnaire { get; set; }
	}
}
