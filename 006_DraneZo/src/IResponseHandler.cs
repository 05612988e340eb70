/*
 * Reads text from a string argument and processes a WebRequest or an HttpWebResponse together with
 * a Stream.
 */
using System.IO;
using System.Net;

interface IResponseHandler
{
    
    string ReadText(string p0);
    
    void ProcessRequest(WebRequest p0, Stream p1);
    
    void ProcessResponse(HttpWebResponse p0, Stream p1);
}
