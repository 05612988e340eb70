using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Documents
{
    /// <summary>
    /// The result part of the <see cref="GetDocumentPageHtmlResponse">GetDocumentPageHtmlResponse</see>
    /// </summary>
	[DataContract()]
	public class GetDocumentPageHtmlResult : Result
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDocumentPageHtmlResult">GetDocumentPageHtmlResult</see> class
        /// </summary>
         public GetDocumentPageHtmlResult()
        {
        }

		/// <summary>
		/// Gets or sets cotents of the specified document page
		/// </summary>
		[DataMember(Name = "pageHtml")]
		[XmlElement("pageHtml")]
		public string PageHtml { get; set; }
    }
}
