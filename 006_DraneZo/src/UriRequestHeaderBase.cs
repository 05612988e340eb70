/*
 * Abstract base whose subclasses apply a header collection to a WebRequest.
 */
using System.Net;

internal abstract class UriRequestHeaderBase
{
	public abstract void ApplyHeaders(WebRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers);
}
