/*
 * Web I/O contract: get response text for a URL, write request content from a stream, read a
 * response into an output stream.
 */
using System.Net;
using System.IO;

internal interface IWebRequestHandler
{
    string GetResponseText(string url);
    void WriteRequest(WebRequest request, Stream content);
    void ReadResponse(HttpWebResponse response, Stream output);
}
