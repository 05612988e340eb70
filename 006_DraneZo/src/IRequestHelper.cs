/*
 * Network helper contract: fetch a URL as a string, send a stream as request content, and receive
 * a response into a target stream.
 */
using System.IO;
using System.Net;

internal interface IRequestHelper {
    string Fetch(string url);
    void Send(WebRequest request, Stream content);
    void Receive(HttpWebResponse response, Stream target);
}
