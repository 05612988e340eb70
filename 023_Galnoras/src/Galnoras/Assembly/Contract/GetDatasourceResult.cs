/*
 * Result carrying one Datasource, written under the datasource name by both the XML and
 * data-contract serializers.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
	[DataContract]
	public class GetDatasourceResult : Api.Contract.Result
	{
		public GetDatasourceResult()
		{ }

		[XmlElement("datasource")]
		[DataMember(Name = "datasource")]
		public Datasource Datasource { get; set; }
	}
}
