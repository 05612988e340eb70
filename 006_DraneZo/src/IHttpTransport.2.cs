/*
 * Fetches a URL as text, writes request content and copies a response into an output stream.
 */
using System.Net;
using System.IO;

internal interface IHttpTransport {
string Fetch(string url);
void SendRequest(WebRequest request, Stream content);
void ReadResponse(HttpWebResponse response, Stream output);
}
