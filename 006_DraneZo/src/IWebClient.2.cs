/*
 * Web helper that gets a URL as a string and sends or receives stream content.
 */
using System.IO;
using System.Net;

internal interface IWebClient
{
    string Get(string url);
    void Send(WebRequest request, Stream content);
    void Receive(HttpWebResponse response, Stream output);
}
