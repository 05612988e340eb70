/*
 * Escapes text and writes either a WebRequest or an HttpWebResponse into a supplied Stream.
 */
using System.IO;
using System.Net;

internal interface IHttpResponseWriter
{
	string Escape(string text);

	void WriteRequest(WebRequest request, Stream stream);

	void WriteResponse(HttpWebResponse response, Stream stream);
}
