/// <summary>
/// Abstract step that applies a header collection to a web request.
/// </summary>
internal abstract class RequestHeaderSetterBase
{
	public abstract void SetHeaders(System.Net.WebRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers);
}
