/*
 * Encodes text and writes a WebRequest or an HttpWebResponse to an output Stream.
 */
using System.Runtime.CompilerServices;

       internal interface IHttpWriter
    {
        string Encode(string text);
        void WriteRequest(System.Net.WebRequest request , System.IO.Stream output);
        void WriteResponse(System.Net.HttpWebResponse response , System.IO.Stream output);
    }
