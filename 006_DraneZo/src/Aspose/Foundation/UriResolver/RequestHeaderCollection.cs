using System.Text;
using System.Net;

namespace Aspose.Foundation.UriResolver
{
    /// <summary>
    /// HTTP(s) request headers with a default user agent and accept header
    /// </summary>
    public class RequestHeaderCollection: WebHeaderCollection
    {
        /// <summary>
        /// Instantiates new <see cref="RequestHeaderCollection"/> instance
        /// </summary>
        public RequestHeaderCollection()
        {
            // Default user agent
            this[HttpRequestHeader.UserAgent] = StringDecoder2.GetString(1580484583);
            // Accept all
            this[HttpRequestHeader.Accept] = StringDecoder2.GetString(1580484190);
        }
    }
}
