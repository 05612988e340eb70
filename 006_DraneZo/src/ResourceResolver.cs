/*
 * Resolves a uri to a renderer. The uri is resolved against the document base, and only references
 * into the same document that carry a fragment are looked up by selector. The matched element's
 * context key picks a factory, and the resource it creates is cached under the resolved Url.
 */
using System.Collections.Generic;

internal sealed class ResourceResolver : ILookupProvider
{
    private Dictionary<Url, IRenderer3> resolvedCache = new Dictionary<Url, IRenderer3>();
    private Dictionary<NullableText, ResourceFactory5> factories = new Dictionary<NullableText, ResourceFactory5>
    {
        { Config2.ActionKeys.ActionKey179, new WrappingFactory() },
        { Config2.ActionKeys.ActionKey188, new ShapeWrapperFactory() },
        { Config2.ActionKeys.ActionKey185, new WrapperFactory() }
    };

    public ResourceResolver()
    {
    }

    public IRenderer3 Find(string uri, DomDocument document)
    {
        // A null or empty uri returns null without touching the cache.
        if (string.IsNullOrEmpty(uri))
        {
            return null;
        }

        var resolvedUri = new Url(uri, document.BaseURI);

        if (resolvedCache.ContainsKey(resolvedUri))
        {
            return resolvedCache[resolvedUri];
        }

        if (Url.UrlExtensions.AreEquivalent(DomDocument.DocumentAccessors.GetResolver(document), resolvedUri, true))
        {
            // A reference with no fragment names no element, so nothing is returned.
            if (resolvedUri.Hash == string.Empty)
            {
                return null;
            }

            // The first character of the hash is dropped before the selector query.
            Element6 value = document.QuerySelector(resolvedUri.Hash.Substring(1));

            if (value == null)
            {
                return null;
            }

            // Elements whose key has no registered factory give null.
            if (factories.TryGetValue(Accessors.GetContextValue(value).Key, out var factory))
            {
                var resource = factory.CreateResource(value);
                // Only successful results are cached; misses are worked out again on every call.
                resolvedCache.Add(resolvedUri, resource);

                return resource;
            }

            return null;
        }

        return null;
    }

    public void Release()
    {
        // After Release both maps are null, so Find must not be called again.
        if (resolvedCache != null)
        {
            resolvedCache = null;
        }

        if (factories != null)
        {
            factories = null;
        }
    }
}
