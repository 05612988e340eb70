/*
 * Base for writers that apply a header collection to a web request.
 */
using Aspose.Foundation.UriResolver;

abstract class RequestHeaderWriter
{
    public abstract void WriteHeaders(System.Net.WebRequest request, RequestHeaderCollection headers);
}
