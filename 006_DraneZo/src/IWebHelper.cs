/*
 * Resolves addresses, writes request content and reads responses, each through a Stream.
 */
using System.Net;
using System.IO;
internal interface IWebHelper
{
string Resolve(string address);
void WriteRequest(WebRequest request, Stream content);
void ReadResponse(HttpWebResponse response, Stream output);
}
