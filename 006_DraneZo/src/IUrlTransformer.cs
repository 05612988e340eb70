/// <summary>
/// Resolves URL strings. It also has hooks that take a WebRequest with an input stream, and an
/// HttpWebResponse with an output stream.
/// </summary>
internal interface IUrlTransformer
{
    string ResolveUrl(string p0);
    void WriteRequest(System.Net.WebRequest webRequest, System.IO.Stream inStream);
    void ReadHttpResponseBody(System.Net.HttpWebResponse webResponse, System.IO.Stream outStream);
}
