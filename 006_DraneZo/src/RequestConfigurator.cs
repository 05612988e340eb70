/*
 * Base class for applying a RequestHeaderCollection to a WebRequest.
 */
using System.Net;
using Aspose.Foundation.UriResolver;

internal abstract class RequestConfigurator
{
	public abstract void ApplyHeaders(WebRequest request, RequestHeaderCollection headers);
}
