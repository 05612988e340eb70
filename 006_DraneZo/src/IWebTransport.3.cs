/*
 * Fetches response text for an address, sends a WebRequest with content, and reads an
 * HttpWebResponse into an output Stream.
 */
using System.Net;
using System.IO;

internal interface IWebTransport
{
    string GetResponseText(string address);

    void SendRequest(WebRequest request, Stream content);

    void ReadResponse(HttpWebResponse response, Stream output);
}
