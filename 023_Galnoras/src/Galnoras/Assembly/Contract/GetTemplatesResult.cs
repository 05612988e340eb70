/*
 * Result listing templates; in XML the array becomes a templates element with one template child
 * per TemplateInfo entry.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
	[DataContract]
	public class GetTemplatesResult : Api.Contract.Result
	{
		public GetTemplatesResult()
		{ }

		[XmlArray("templates")]
		[XmlArrayItem("template")]
		[DataMember(Name = "templates")]
		public TemplateInfo[] Templates { get; set; }
	}
}
