/*
 * Base class whose Decorate method receives a System.Net WebRequest together with a request header
 * collection.
 */
using System.Net;

internal abstract class RequestDecorator
{
	public abstract void Decorate(WebRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers);
}
