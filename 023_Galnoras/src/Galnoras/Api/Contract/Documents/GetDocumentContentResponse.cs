using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Documents
{
	/// <summary>
	/// Represents API response for the 'get' method
	/// </summary>
	[XmlRoot("get_document_content_response", Namespace = "")]
	[DataContract(Name = "get_document_content_response")]
	public class GetDocumentContentResponse : Response<GetDocumentContentResult>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GetDocumentContentResponse"/> class
		/// </summary>
		public GetDocumentContentResponse()
		{
		}
	}
}
