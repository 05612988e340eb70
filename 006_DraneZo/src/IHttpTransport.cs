/*
 * Three HTTP hooks: preparing a URL, writing request content, and reading a response into a
 * stream.
 */
using System.IO;
using System.Net;

internal interface IHttpTransport
{
    string PrepareUrl(string url);

    void WriteRequest(WebRequest request, Stream content);

    void ReadResponse(HttpWebResponse response, Stream output);
}
