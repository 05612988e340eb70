/*
 * Abstract hook that subclasses fill in to apply a header collection to an outgoing WebRequest.
 */
using System.Net;
using Aspose.Foundation.UriResolver;

internal abstract class RequestHeaderApplier
{
    public abstract void ApplyHeaders(WebRequest request, RequestHeaderCollection _requestHeaders);
}
