/*
 * Base class whose subclasses apply a header collection to a WebRequest.
 */
using System.Net;

#pragma warning disable CS1591
internal abstract class RequestHeaderApplier
{
	public abstract void ApplyHeaders(WebRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers);
}
#pragma warning restore CS1591
