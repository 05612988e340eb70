/// <summary>
/// Encodes a string value, writes a web request with a stream, and reads an HTTP response with a
/// stream.
/// </summary>
internal interface IWebClientBridge {
	string Encode(string value);
	void WriteRequest(System.Net.WebRequest request, System.IO.Stream stream);
	void ReadResponse(System.Net.HttpWebResponse response, System.IO.Stream stream);
}
