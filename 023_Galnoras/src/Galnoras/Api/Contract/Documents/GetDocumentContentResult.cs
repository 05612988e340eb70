using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Documents
{
	/// <summary>
	/// The result part of the <see cref="GetDocumentContentResponse">GetDocumentContentResponse</see>
	/// </summary>
	[DataContract]
	public class GetDocumentContentResult : Result
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GetDocumentContentResult">GetDocumentContentResult</see> class
		/// </summary>
		public GetDocumentContentResult()
		{
		}

		/// <summary>
		/// Gets or sets the document content
		/// </summary>
		[DataMember(Name = "content")]
		[XmlElement("content")]
		public string Content { get; set; }
	}
}
