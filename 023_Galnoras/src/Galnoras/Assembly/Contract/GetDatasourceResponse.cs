/*
 * Response envelope for fetching one datasource, serialized as datasource_response with no XML
 * namespace and wrapping a GetDatasourceResult.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "datasource_response")]
	[XmlRoot("datasource_response", Namespace = "")]
	public class GetDatasourceResponse : Api.Contract.Response<GetDatasourceResult>
	{
		public GetDatasourceResponse()
		{ }
	}
}
