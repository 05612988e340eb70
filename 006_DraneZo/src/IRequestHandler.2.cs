/*
 * Resolves URLs and writes web request and response data to streams.
 */
using System.IO;
using System.Net;

internal interface IRequestHandler
{
    string ResolveUrl(string p0);

    void WriteRequest(WebRequest p0, Stream p1);

    void WriteResponse(HttpWebResponse p0, Stream p1);
}
