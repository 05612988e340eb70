/// <summary>
/// Encodes strings and moves stream content into a WebRequest and out of an HttpWebResponse.
/// </summary>
internal interface IWebTransport
{
    string Encode(string value);
    void WriteRequest(System.Net.WebRequest request, System.IO.Stream content);
    void ReadResponse(System.Net.HttpWebResponse response, System.IO.Stream output);
}
