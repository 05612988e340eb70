/*
 * Encodes text and writes System.Net web requests or HTTP responses to a stream.
 */
using System.IO;
using System.Net;

interface IHttpSerializer
{
    string Encode(string text);
    void WriteRequest(WebRequest request, Stream stream);
    void WriteResponse(HttpWebResponse response, Stream stream);
}
