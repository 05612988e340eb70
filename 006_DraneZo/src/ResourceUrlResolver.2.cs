/*
 * Routes XML external references through ResourceProvider; ResolveUri prefers a provider path and
 * falls back to the default resolver, while GetEntity serves only provider streams.
 */
using System;
using System.IO;
using System.Xml;

internal sealed class ResourceUrlResolver : XmlUrlResolver
{
    public override Uri ResolveUri(Uri baseUri, string relativeUri)
    {
        string resolved = ResourceProvider.ResolveResourcePath(relativeUri);
        if (resolved != null)
        {
            // The provider's path must form an absolute URI, or the Uri constructor throws.
            return new Uri(resolved);
        }
        return base.ResolveUri(baseUri, relativeUri);
    }

    public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
    {
        Stream stream = ResourceProvider.GetResourceStream(absoluteUri.ToString());
        if (stream != null)
        {
            return stream;
        }
        // There is no fallback to base.GetEntity, so a URI the provider cannot open makes the XML
        // read fail.
        throw new XmlException("External resource is not available: " + absoluteUri);
    }
}
