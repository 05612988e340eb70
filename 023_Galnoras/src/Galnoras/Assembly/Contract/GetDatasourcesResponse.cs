/*
 * Response envelope for listing datasources, serialized with root datasource_response and no XML
 * namespace, wrapping a GetDatasourcesResult.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "datasource_response")]
	[XmlRoot("datasource_response", Namespace = "")]
	public class GetDatasourcesResponse : Api.Contract.Response<GetDatasourcesResult>
	{
		public GetDatasourcesResponse()
		{}
	}
}
