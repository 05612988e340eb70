/*
 * Caches loaded image resources by name so that they can be reused and later disposed.
 * GetOrCreateNamed and GetOrCreateForElement each wrap their inputs in a small loader object and
 * pass its Load method to GetCached, which calls it only on a cache miss and stores only non-null
 * results. Loaders build resources with the owner's Dpi and graphics, and the stream loader also
 * reads under the owner's cancellation token. Dispose disposes every cached resource and empties
 * the cache.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed partial class ResourceCache5 : IDisposable
{
    /// <summary>
    /// Keyed by resource name for streams and by the image data's name for elements, so both paths
    /// share one key space.
    /// </summary>
    private Dictionary<string, CachedResource2> cache = new Dictionary<string, CachedResource2>();
    private DocumentContext document;
    public int Dpi;
    private readonly IGraphicsContext2 graphics;
    private readonly CancellationToken cancellationToken;

    public CachedResource2 GetOrCreate(string name, ChartSeries options)
    {
        return this.GetOrCreateNamed(name, options, null);
    }

    public CachedResource2 GetOrCreateNamed(string name, ChartSeries options, string hint)
    {
        StreamResourceLoader loader = new StreamResourceLoader();
        loader.owner = this;
        loader.name = name;
        loader.options = options;
        return this.GetCached(loader.name, loader.Load);
    }

    public CachedResource2 GetOrCreateForElement(HtmlImageElement element, ChartSeries options)
    {
        ResourceLoader loader = new ResourceLoader();
        loader.element = element;
        loader.owner = this;
        loader.options = options;
        loader.definition = HtmlImageElement.HtmlImageHelpers.GetImageData(loader.element);
        // Only image data that reports IsDefault is loaded; anything else returns null and is not
        // cached.
        if (!loader.definition.IsDefault())
        {
            return null;
        }
        return this.GetCached(loader.definition.GetName(), loader.Load);
    }

    /// <summary>
    /// A null from the factory is not stored, so a failed load is tried again on the next request
    /// with the same key.
    /// </summary>
    private CachedResource2 GetCached(string key, Func<CachedResource2> factory)
    {
        CachedResource2 result;
        if (this.cache.TryGetValue(key, out result))
        {
            return result;
        }
        result = factory();
        if (result == null)
        {
            return null;
        }
        this.cache[key] = result;
        return result;
    }

    public void Dispose()
    {
        foreach (CachedResource2 resource in this.cache.Values)
        {
            resource.Dispose();
        }
        this.cache.Clear();
    }

    private sealed class ResourceLoader
    {
        public IImageResource definition;
        public HtmlImageElement element;
        public ResourceCache5 owner;
        public ChartSeries options;

        /// <summary>
        /// SVG data becomes an SvgImage2 built with the element's document context, and any other
        /// kind is loaded as binary data. Any exception gives null, which GetCached does not cache.
        /// </summary>
        internal CachedResource2 Load()
        {
            try
            {
                if (this.definition.GetKind() == AttributeNames.ImageKind.Svg)
                {
                    return new SvgImage2(this.element.OwnerDocument.Context, this.definition, this.owner.Dpi, this.options);
                }
                return new BinaryResource(this.definition.GetData(), this.owner.Dpi, this.owner.graphics);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    private sealed class StreamResourceLoader
    {
        public ResourceCache5 owner;
        public string name;
        public ChartSeries options;

        /// <summary>
        /// Returns null when the stream is not available. SVG entries are built directly from the
        /// open stream, while other kinds have their content read in full into a BinaryResource.
        /// </summary>
        internal CachedResource2 Load()
        {
            using (DocumentStream2 stream = this.owner.OpenStream(this.name))
            {
                if (stream.IsAvailable())
                {
                    if (stream.GetEntry().GetInfo().GetKind() == AttributeNames.ImageKind.Svg)
                    {
                        return new SvgImage2(stream, this.owner.document.Context, this.owner.Dpi, this.options);
                    }
                    try
                    {
                        // The content is read in full under the cancellation token. Cancellation
                        // is passed on; any other exception yields null.
                        return new BinaryResource(stream.GetContent().ReadAll(this.owner.cancellationToken), this.owner.Dpi, this.owner.graphics);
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
            }
            return null;
        }
    }
}
