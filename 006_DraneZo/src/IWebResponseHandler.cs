/// <summary>
/// Resolves URL strings, writes request content from a stream, and handles an HttpWebResponse
/// together with a target stream.
/// </summary>
internal interface IWebResponseHandler
{
	string ResolveUrl(string url);
	void WriteRequest(System.Net.WebRequest request, System.IO.Stream content);
	void ReadResponse(System.Net.HttpWebResponse response, System.IO.Stream target);
}
