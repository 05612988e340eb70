/*
 * Resolves a URL, and handles writing a web request and reading an HTTP response together with a
 * stream.
 */
using System.Net;

interface IWebTransport
{
    string ResolveUrl(string url);

    void WriteRequest(WebRequest request, System.IO.Stream stream);

    void ReadResponse(HttpWebResponse response, System.IO.Stream stream);
}
