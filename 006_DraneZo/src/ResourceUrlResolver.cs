/*
 * XML resolver that serves URIs from embedded resources first and falls back to an HTTP request.
 */
using System;
using System.IO;
using System.Xml;

internal sealed class ResourceUrlResolver : XmlUrlResolver
{
    private readonly IExpressionEvaluator3 requestSender;

    public ResourceUrlResolver(IExpressionEvaluator3 requestSender)
    {
        this.requestSender = requestSender;
    }

    public override Uri ResolveUri(Uri baseUri, string relativeUri)
    {
        // A known alias replaces the relative URI outright, and the base URI is ignored.
        string alias = Config2.EmbeddedResources.TryGetAlias(relativeUri);

        if (alias != null)
        {
            return new Uri(alias);
        }

        return base.ResolveUri(baseUri, relativeUri);
    }

    public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
    {
        object result;

        Stream resource = Config2.EmbeddedResources.OpenResource(absoluteUri.ToString());

        if (resource != null)
        {
            return resource;
        }

        // A URI with this scheme that is not an embedded resource resolves to an empty stream
        // rather than a request.
        if (absoluteUri.Scheme == StringDecoder2.GetString(1580696739))
        {
            return Stream.Null;
        }

        using (ResponseWrapper response = requestSender.Create(new HttpRequestOptions(absoluteUri.AbsoluteUri)))
        {
            // A failed status yields null rather than an exception, and the response is disposed
            // once its content has been converted.
            result = response.IsSuccessStatusCode() ? response.GetContent().bfbm() : null;
        }

        return result;
    }
}
