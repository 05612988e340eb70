/*
 * Result listing datasources; in XML the array becomes a datasources element holding one
 * datasource element per entry.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
	[DataContract]
	public class GetDatasourcesResult : Api.Contract.Result
	{
		public GetDatasourcesResult()
		{}

		[XmlArray("datasources")]
		[XmlArrayItem("datasource")]
		[DataMember(Name = "datasources")]
		public Datasource[] Datasources { get; set; }
	}
}
