/*
 * Result pairing a collector style with decimal ids for the style and its collector.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
	[DataContract]
	public class GetQuestionnaireCollectorStyleResult : Api.Contract.Result
	{
		public GetQuestionnaireCollectorStyleResult()
		{ }

		[XmlElement("collector_style_id")]
		[DataMember(Name = "collector_style_id")]
		public decimal CollectorStyleId { get; set; }

		/// <summary>
		/// The element name is camel case, collectorId, unlike collector_style_id above, and
		/// clients must match it exactly as written.
		/// </summary>
		[XmlElement("collectorId")]
		[DataMember(Name = "collectorId")]
		public decimal CollectorId { get; set; }

		[XmlElement("style")]
		[DataMember(Name = "style")]
		public QuestionnaireCollectorStyle Style { get; set; }
	}
}
