using System.Xml.XPath;
using Aspose.Foundation.UriResolver.RequestResponses;

namespace Aspose.Foundation.UriResolver
{
    /// <summary>
    /// A request headers collection
    /// </summary>
	public class RequestHeaderCollection : System.Net.WebHeaderCollection
	{
        /// <summary>
        /// Initializes a new instance of this class
        /// </summary>
        public RequestHeaderCollection()
        {
            // Every request built from this collection identifies the client and accepts only XML
            // text or images, unless a caller overrides these headers.
            this[System.Net.HttpRequestHeader.UserAgent] = "Aspose.Foundation UriResolver 1.0";
            this[System.Net.HttpRequestHeader.Accept] = "text/xml,image/*";
		}
	}
}
