/// <summary>
/// Hooks around a web exchange: rewrite a URL, write a request with content from a stream, and read
/// an HttpWebResponse into an output stream.
/// </summary>
internal interface IWebClient
{
    string TransformUrl(string url);
    void WriteRequest(System.Net.WebRequest request, System.IO.Stream content);
    void ReadResponse(System.Net.HttpWebResponse response, System.IO.Stream output);
}
