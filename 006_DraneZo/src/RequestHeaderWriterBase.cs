/*
 * Abstract writer that applies a RequestHeaderCollection to a WebRequest.
 */
using Aspose.Foundation.UriResolver;
using System.Net;

internal abstract class RequestHeaderWriterBase
{
    public abstract void WriteHeaders(WebRequest arg0, RequestHeaderCollection arg1);
}
