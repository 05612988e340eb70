/// <summary>
/// Resolves text metrics for a page and a numeric code. Font metrics are loaded once from the
/// payload source, and one ITextMetrics per page is cached in a concurrent dictionary. TryProcess
/// builds a CacheKey from four page properties. On a cache miss it loads fontMetrics under a lock
/// if that has not happened yet, asks the builder factory for the page's metrics, and keeps
/// whichever value reaches the cache first. The factory, registry and options values are only
/// stored here and handed back through GetContext, GetResult and GetOptions.
/// </summary>
internal sealed class ResourceProvider : IDocumentProcessor {
    /// <summary>
    /// Loaded on the first cache miss and reused afterwards; it is only written inside the lock on
    /// syncRoot.
    /// </summary>
    private IFontMetrics fontMetrics;
    private readonly System.Collections.Concurrent.ConcurrentDictionary<ResourceProvider.CacheKey, ITextMetrics> cache;
    private readonly object syncRoot = new object();
    private readonly IPayloadSource source;
    private readonly string cacheName;
    private Binding factory;
    private ColorValue2 registry;
    private FontWeight2 options;

    public ResourceProvider(Binding factory, ColorValue2 registry, FontWeight2 options, IPayloadSource source, string cacheName) {
        cache = new System.Collections.Concurrent.ConcurrentDictionary<ResourceProvider.CacheKey, ITextMetrics>();
        SetOptions(options);
        SetFactory(factory);
        SetRegistry(registry);
        this.source = source;
        this.cacheName = cacheName;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public Binding GetContext() {
        return factory;
    }

    internal void SetFactory(Binding value) {
        factory = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ColorValue2 GetResult() {
        return registry;
    }

    internal void SetRegistry(ColorValue2 value) {
        registry = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public FontWeight2 GetOptions() {
        return options;
    }

    internal void SetOptions(FontWeight2 value) {
        options = value;
    }

    internal string GetCacheName() {
        return cacheName;
    }

    public bool TryProcess(ResourceProvider3 provider, IBuilderFactory builderFactory, int code, IPageInfo page, out ITextMetrics metrics) {
        // Two different page objects whose four captured properties compare equal share one cache
        // entry.
        ResourceProvider.CacheKey key = new ResourceProvider.CacheKey(page);
        if (!cache.TryGetValue(key, out metrics)) {
            // Double-checked locking: the outer test skips the lock once metrics are loaded, and
            // the inner test stops a thread that waited on the lock from loading a second time.
            if (fontMetrics == null) {
                lock (syncRoot) {
                    if (fontMetrics == null) {
                        DocumentLoader7 loader = new DocumentLoader7();
                        fontMetrics = loader.LoadWithName(source, GetCacheName());
                    }
                }
            }
            // Two threads missing the same key can both build metrics; GetOrAdd keeps whichever
            // was stored first and returns it, so every caller gets one instance per key.
            metrics = builderFactory.CreateElement(page, fontMetrics);
            metrics = cache.GetOrAdd(key, metrics);
        }
        // The boolean result depends only on fontMetrics and code, not on the page. A cache hit
        // reaches this call too; on a hit fontMetrics is already set, because entries are added
        // only after loading.
        return FontNameHelper.gxdt(fontMetrics, code);
    }

    /// <summary>
    /// Reads four page properties once, in its constructor, into readonly fields, and hashes and
    /// compares only those values.
    /// </summary>
    private sealed class CacheKey : System.IEquatable<ResourceProvider.CacheKey> {
        private readonly int rotation;
        private readonly Capitalization resources;
        private readonly FontWeight2 weight;
        private readonly ColorValue2 mediaBox;

        public CacheKey(IPageInfo page) {
            mediaBox = page.GetMediaBox();
            weight = page.__n16510f82595b211948fecc39();
            resources = page.GetResources();
            rotation = page.GetRotation();
        }

        public override int GetHashCode() {
            return HashCombiner2.Combine(rotation.GetHashCode(), resources.GetHashCode(), weight.GetHashCode(), mediaBox.GetHashCode());
        }

        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }
            if ((object)this == obj) {
                return true;
            }
            if (obj.GetType() != GetType()) {
                return false;
            }
            return Equals((ResourceProvider.CacheKey)obj);
        }

        public bool Equals(ResourceProvider.CacheKey other) {
            if (other == null) {
                return false;
            }
            if ((object)this == (object)other) {
                return true;
            }
            // The three non-int fields use ==, which for types without an overloaded operator
            // means the very same instance.
            return rotation == other.rotation && resources == other.resources && weight == other.weight && mediaBox == other.mediaBox;
        }
    }
}
