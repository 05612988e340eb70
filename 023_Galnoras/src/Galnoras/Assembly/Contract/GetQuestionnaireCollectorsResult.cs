/*
 * Result listing collectors; in XML the array becomes a collectors element with one collector
 * child per QuestionnaireCollectorInfo entry.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
	[DataContract]
	public class GetQuestionnaireCollectorsResult : Api.Contract.Result
	{
		public GetQuestionnaireCollectorsResult()
		{ }

		[XmlArray("collectors")]
		[XmlArrayItem("collector")]
		[DataMember(Name = "collectors")]
		public QuestionnaireCollectorInfo[] Collectors { get; set; }
	}
}
