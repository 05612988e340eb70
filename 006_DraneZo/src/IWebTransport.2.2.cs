/*
 * Resolves an address string, sends content through a WebRequest, and receives an HttpWebResponse
 * into a target stream.
 */
using System.IO;
using System.Net;

interface IWebTransport
{
    string Resolve(string address);
    void Send(WebRequest request, Stream content);
    void Receive(HttpWebResponse response, Stream target);
}
