/*
 * Result holding a single QuestionnaireCollectorInfo, serialized under the collector name by both
 * the XML serializer and the data-contract serializer.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
	[DataContract]
	public class GetQuestionnaireCollectorResult : Api.Contract.Result
	{
		public GetQuestionnaireCollectorResult()
		{ }

		[XmlElement("collector")]
		[DataMember(Name = "collector")]
		public QuestionnaireCollectorInfo Collector { get; set; }
	}
}
