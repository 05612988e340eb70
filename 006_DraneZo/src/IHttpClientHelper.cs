/*
 * Contract that resolves a URI string, writes a request body from a stream into a WebRequest, and
 * reads an HttpWebResponse body into a target stream.
 */
using System.IO;
using System.Net;

internal interface IHttpClientHelper
{
	string ResolveUri(string uri);

	void WriteRequestBody(WebRequest request, Stream body);

	void ReadResponseBody(HttpWebResponse response, Stream target);
}
