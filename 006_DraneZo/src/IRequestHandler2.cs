/*
 * Declares URL resolution and writing a WebRequest or HttpWebResponse to a Stream.
 */
using System.Net;
using System.IO;

internal interface IRequestHandler2
{
    string ResolveUrl(string p0);

    void WriteRequest(WebRequest p0, Stream p1);

    void WriteResponse(HttpWebResponse p0, Stream p1);
}
