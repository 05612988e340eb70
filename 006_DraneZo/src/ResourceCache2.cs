/*
 * Loads images by URI or from an image element's state and caches each successful result by key,
 * so later requests for that key reuse it. Both loaders go through GetOrAdd, which runs the
 * supplied factory only on a cache miss and stores only non-null results, so failures are retried
 * on the next call. A token comparison picks SvgImage2 over DpiImage, and Dispose disposes every
 * cached image and empties the cache.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Threading;

internal sealed partial class ResourceCache2 : IDisposable
{
    private Dictionary<string, PointScaler> cache = new Dictionary<string, PointScaler>();
    private DomDocument document;
    public int dpi;
    private readonly IGraphicsContext graphicsContext;
    private readonly CancellationToken cancellationToken;

    public PointScaler Load(string uri, NodeOptions issues)
    {
        return Load(uri, issues, null);
    }

    public PointScaler Load(string uri, NodeOptions issues, string relativeUri)
    {
        return GetOrAdd(uri, delegate
        {
            using (ResponseWrapper stream = bygl(uri))
            {
                if (stream.IsSuccessStatusCode())
                {
                    // Response data matching Token08 is built as SvgImage2; any other successful
                    // response is decoded as a DpiImage.
                    if (stream.GetData().dhng().chdt() == Config2.Tokens.Token08)
                    {
                        return new SvgImage2(stream, (DocumentSession2)document.Context, dpi, issues);
                    }
                    try
                    {
                        return new DpiImage(stream.GetContent().bfbn(cancellationToken), dpi, graphicsContext);
                    }
                    catch (OperationCanceledException)
                    {
                        throw;
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
                // An unsuccessful status also yields null; the using block disposes the response
                // in every case.
                return null;
            }
        });
    }

    public PointScaler LoadFromLocation(HtmlImageElement aLink, NodeOptions issues)
    {
        IFileInfo parsedResource = HtmlImageElement.ImageStateAccess.GetImageState(aLink);
        // Resources whose state is not read-only are returned as null without touching the cache.
        if (!parsedResource.IsReadOnly())
        {
            return null;
        }
        return GetOrAdd(parsedResource.GetName(), delegate
        {
            try
            {
                if (parsedResource.GetDirectory() == Config2.Tokens.Token08)
                {
                    return new SvgImage2((DocumentSession2)aLink.OwnerDocument.Context, parsedResource, dpi, issues);
                }

                return new DpiImage(parsedResource.GetContent(), dpi, graphicsContext);
            }
            catch (Exception)
            {
                return null;
            }
        });
    }
    private PointScaler GetOrAdd(string sourceUri, System.Func<PointScaler> action)
    {
        PointScaler value;
        if (cache.TryGetValue(sourceUri, out value))
        {
            return value;
        }
        PointScaler newElement = action.Invoke();
        if (newElement != null)
        {
            value = newElement;
            cache[sourceUri] = value;
            return value;
        }
        return null;
    }
    public void Dispose()
    {
        foreach (PointScaler element in cache.Values)
        {
            element.Dispose();
        }
        cache.Clear();
    }
}
