/*
 * Abstract step that applies a RequestHeaderCollection onto a System.Net WebRequest.
 */
using System.Net;

internal abstract class HeaderWriter
{
	public abstract void ApplyHeaders(WebRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers);
}
