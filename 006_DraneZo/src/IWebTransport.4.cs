/// <summary>
/// Resolves URLs and moves request and response bodies between web objects and streams.
/// </summary>
internal interface IWebTransport
{
    string ResolveUrl(string url);
    void WriteRequest(System.Net.WebRequest request, System.IO.Stream content);
    void ReadResponse(System.Net.HttpWebResponse response, System.IO.Stream output);
}
