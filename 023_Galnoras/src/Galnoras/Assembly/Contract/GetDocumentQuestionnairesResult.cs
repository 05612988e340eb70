/*
 * Adds a decimal document_id to the questionnaire array and total count inherited from
 * GetQuestionnairesResult.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract]
	public class GetDocumentQuestionnairesResult : GetQuestionnairesResult
	{
		[XmlElement("document_id")]
		[DataMember(Name = "document_id")]
		public decimal DocumentId { get; set; }
	}
}
