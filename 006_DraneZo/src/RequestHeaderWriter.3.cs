/// <summary>
/// Abstract base that writes a request header collection onto a System.Net.WebRequest.
/// </summary>
internal abstract class RequestHeaderWriter
{
    public abstract void WriteHeaders(System.Net.WebRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers);
}
