/*
 * HTTP helper that fetches a string for a string argument and has separate steps that pair a
 * WebRequest or HttpWebResponse with a Stream.
 */
using System.IO;
using System.Net;

internal interface IHttpClient
{
    string Fetch(string p0);
    void WriteRequest(WebRequest p0, Stream p1);
    void ReadResponse(HttpWebResponse p0, Stream p1);
}
