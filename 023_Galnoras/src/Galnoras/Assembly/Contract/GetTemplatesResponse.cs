/*
 * Response envelope for listing templates, serialized as templates_response with no XML namespace
 * and wrapping a GetTemplatesResult.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "templates_response")]
	[XmlRoot("templates_response", Namespace = "")]
    public class GetTemplatesResponse : Api.Contract.Response<GetTemplatesResult>
    {
		public GetTemplatesResponse()
		{ }
    }
}
