using System.IO;
using System.Net;

internal interface IWebRequestHandler
{
    string Process(string url);

    /// <summary>
    /// Send takes the request with its content stream, and Receive takes the response with its own.
    /// </summary>
    void Send(WebRequest request, Stream content);

    void Receive(HttpWebResponse response, Stream content);
}
