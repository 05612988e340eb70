/*
 * Resolves URLs, writes requests and reads HTTP responses through streams that the caller
 * supplies.
 */
using System.IO;
using System.Net;

internal interface IWebRequestHandler
{
    string ResolveUrl(string url);

    void WriteRequest(WebRequest request, Stream stream);

    void ReadResponse(HttpWebResponse response, Stream stream);
}
