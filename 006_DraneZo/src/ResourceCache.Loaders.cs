using System;
using System.Collections.Generic;

internal sealed partial class ResourceCache : IDisposable
{
    private Dictionary<string, CacheEntry> entries;
    private CacheOwner owner;
    public int dpiScale;
    private readonly EntryOptions options;

    public CacheEntry GetOrLoad(string path, ResourceLocator locator)
    {
        return GetOrLoad(path, locator, null);
    }

    public CacheEntry GetOrLoad(string path, ResourceLocator locator, string name)
    {
        CacheLoadContext context = new CacheLoadContext();
        context.cache = this;
        context.path = path;
        context.locator = locator;
        // The path is the key, so a later request for the same path returns the cached entry and
        // its locator is not used.
        return GetOrAdd(context.path, new Func<CacheEntry>(context.CreateEntry));
    }

    public CacheEntry GetOrLoadForNode(DocumentNode node, ResourceLocator locator)
    {
        NodeCacheLoader loader = new NodeCacheLoader();
        loader.node = node;
        loader.cache = this;
        loader.locator = locator;
        loader.resolved = DocumentNode.Resolver.Resolve(loader.node);
        // An unresolved node gives null and adds nothing to the cache.
        if (!loader.resolved.IsResolved())
        {
            return null;
        }
        return GetOrAdd(loader.resolved.GetKey(), new Func<CacheEntry>(loader.CreateNodeEntry));
    }

    private CacheEntry GetOrAdd(string key, Func<CacheEntry> factory)
    {
        CacheEntry entry;
        if (entries.TryGetValue(key, out entry))
        {
            return entry;
        }
        // A null result is not stored, so the next request for that key tries to load it again.
        entry = factory();
        if (entry == null)
        {
            return null;
        }
        entries[key] = entry;
        return entry;
    }

    public void Dispose()
    {
        // After Dispose the cache is empty, and any later request loads its resource again.
        foreach (CacheEntry entry in entries.Values)
        {
            entry.Dispose();
        }
        entries.Clear();
    }

    private sealed class CacheLoadContext
    {
        public ResourceCache cache;
        public string path;
        public ResourceLocator locator;

        internal CacheEntry CreateEntry()
        {
            // The reader is disposed when this block ends, so an entry must read what it needs
            // while it is being built.
            using (ResourceReader reader = cache.OpenReader(path))
            {
                if (reader.HasData())
                {
                    if (reader.GetHeader().GetFormat().GetKind() == EntryKind.Known.Image)
                    {
                        return new ImageEntry(reader, (DocumentContext)cache.owner.Context, cache.dpiScale, locator);
                    }
                    // Any failure building a binary entry yields null, so nothing is cached for
                    // this path.
                    try
                    {
                        return new BinaryEntry(reader.GetContent().ToArray(), cache.dpiScale, cache.options);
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

    private sealed class NodeCacheLoader
    {
        public ResolvedNode resolved;
        public DocumentNode node;
        public ResourceCache cache;
        public ResourceLocator locator;

        internal CacheEntry CreateNodeEntry()
        {
            // Images get an ImageEntry; every other kind is kept as raw bytes.
            if (resolved.GetKind() == EntryKind.Known.Image)
            {
                return new ImageEntry((DocumentContext)node.OwnerDocument.Context, resolved, cache.dpiScale, locator);
            }
            try
            {
                return new BinaryEntry(resolved.GetData(), cache.dpiScale, cache.options);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
