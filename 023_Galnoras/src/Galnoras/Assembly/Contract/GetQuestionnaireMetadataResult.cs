/*
 * Result holding a QuestionnaireMetadata under the questionnaire element, the same element name
 * GetQuestionnaireResult uses for its QuestionnaireInfo.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
	[DataContract]
	public class GetQuestionnaireMetadataResult : Api.Contract.Result
	{
		public GetQuestionnaireMetadataResult()
		{ }

		[XmlElement("questionnaire")]
		[DataMember(Name = "questionnaire")]
		public QuestionnaireMetadata Questionnaire { get; set; }
	}
}
