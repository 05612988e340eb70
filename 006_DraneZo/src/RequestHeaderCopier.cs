/*
 * Copies the headers it is allowed to set onto a web request, then passes the request to a
 * subclass as its concrete type.
 */
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Collections.Specialized;
using System.Net;
using Aspose.Foundation.UriResolver;

internal abstract class RequestHeaderCopier<TRequest> : Transport where TRequest : System.Net.WebRequest {
    protected abstract void ApplyHeaders(TRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers);
    public override void CopyHeaders(System.Net.WebRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers)
    { foreach (string name in headers.Keys) { if (System.Net.WebHeaderCollection.IsRestricted(name)) { continue; } ((System.Collections.Specialized.NameValueCollection)request.Headers)[name] = headers[name]; } ApplyHeaders(request as TRequest, headers); }
}
