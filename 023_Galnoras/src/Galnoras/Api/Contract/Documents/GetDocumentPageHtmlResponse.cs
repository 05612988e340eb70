using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Documents
{
    /// <summary>
    /// Represents API response for the 'GetDocumentPageHtml' method
    /// </summary>
    [XmlRoot("get_document_page_html_response", Namespace = "")]
    [DataContract(Name = "get_document_page_html_response")]
    public class GetDocumentPageHtmlResponse : Response<GetDocumentPageHtmlResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDocumentPageHtmlResponse"/> class
        /// </summary>
        public GetDocumentPageHtmlResponse()
        {
        }
    }
}
