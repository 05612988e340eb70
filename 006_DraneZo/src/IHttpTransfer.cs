/*
 * Fetch maps a string to a string; Send pairs a WebRequest with a Stream, Receive an
 * HttpWebResponse.
 */
using System.IO;
using System.Net;

internal interface IHttpTransfer
{
    string Fetch(string arg0);

    void Send(WebRequest arg0, Stream arg1);

    void Receive(HttpWebResponse arg0, Stream arg1);
}
