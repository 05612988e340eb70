/*
 * Contract that gets content for an address and handles a WebRequest or an HttpWebResponse
 * together with a content Stream.
 */
using System.IO;

using System.Net;

internal interface IWebContentWriter
{
    string GetContent(string address);
    void WriteRequest(WebRequest request, Stream content);
    void WriteResponse(HttpWebResponse response, Stream content);
}
