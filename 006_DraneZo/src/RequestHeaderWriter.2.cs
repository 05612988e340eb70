/*
 * Abstract base whose subclasses apply a header collection to an outgoing WebRequest.
 */
using System.Net;
using Aspose.Foundation.UriResolver;

internal abstract class RequestHeaderWriter
{
	public abstract void ApplyRequestHeaders(WebRequest request, RequestHeaderCollection headers);
}
