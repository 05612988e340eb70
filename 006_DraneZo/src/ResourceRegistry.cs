/*
 * Keeps one lazily built cache object per ResourceCacheKind. GetShared gives a process-wide
 * instance, and CreateNew or the constructor give separate ones. Each typed getter builds its
 * cache on first request and casts the stored entry back to its concrete type, so repeated calls
 * return the same object until Clear drops it. BoundedCache keeps at most ten entries and evicts
 * the oldest inserted key first. GuardedCache rejects writes when its owner is the shared
 * registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class ResourceRegistry
{
    /// <summary>
    /// Created once by the static constructor, so every GetShared call returns this same instance.
    /// </summary>
    private static ResourceRegistry shared;

    static ResourceRegistry()
    {
        shared = new ResourceRegistry();
    }
    private object syncRoot = new object();
    /// <summary>
    /// Maps each kind to its cache. Only the getters add to it, each under its own kind, which is
    /// why their casts back to the concrete type hold.
    /// </summary>
    private DefaultValueDictionary<ResourceCacheKind, ResourceRegistry.ICacheEntry> caches = new DefaultValueDictionary<ResourceCacheKind, ResourceRegistry.ICacheEntry>();

    public ResourceRegistry()
    {

    }
    public static ResourceRegistry GetShared()
    {
        return shared;
    }

    /// <summary>
    /// Returns a registry with its own empty caches, independent of the shared one, so GuardedCache
    /// instances it owns accept Add.
    /// </summary>
    public static ResourceRegistry CreateNew()
    {
        return new ResourceRegistry();
    }

    /// <summary>
    /// The check-and-add runs under the lock, which keeps two threads from both adding the
    /// same kind. The lookup runs under the same lock, as it does in every other
    /// getter.
    /// </summary>
    public ListCache GetParsedContents() 
    {
        lock (syncRoot)
        {
            if (!caches.ContainsKey(ResourceCacheKind.ParsedContents))
            {
                // ListCache receives this registry, as do the XObject, TTF filter, color space and
                // chart caches below.
                caches.Add(ResourceCacheKind.ParsedContents, new ListCache(this));
            }
            return (ListCache)caches[ResourceCacheKind.ParsedContents];
        }
    }

    public CacheStore GetCaches() 
    {
        lock (syncRoot)
        {
            if (!caches.ContainsKey(ResourceCacheKind.Caches))
            {
                caches.Add(ResourceCacheKind.Caches, new CacheStore());
            }
            return (CacheStore)caches[ResourceCacheKind.Caches];
        }
    }

    public XObjectCache GetXObjects() 
    {
        lock (syncRoot)
        {
            if (!caches.ContainsKey(ResourceCacheKind.XObject))
            {
                caches.Add(ResourceCacheKind.XObject, new XObjectCache(this));
            }
            return (XObjectCache)caches[ResourceCacheKind.XObject];
        }
    }

    public EncodingCache GetEncodings() 
    {
        lock (syncRoot)
        {
            if (!caches.ContainsKey(ResourceCacheKind.Encoding))
            {
                caches.Add(ResourceCacheKind.Encoding, new EncodingCache());
            }
            return (EncodingCache)caches[ResourceCacheKind.Encoding];
        }
    }

    public PredefinedCMapCache GetPredefinedCMaps()
    {
        lock (syncRoot)
        {
            if (!caches.ContainsKey(ResourceCacheKind.PredefinedCMaps))
            {
                caches.Add(ResourceCacheKind.PredefinedCMaps, new PredefinedCMapCache());
            }
            return (PredefinedCMapCache)caches[ResourceCacheKind.PredefinedCMaps];
        }
    }

    public CountThresholdFilter GetNewTtfFonts()
    {
        lock (syncRoot)
        {
            if (!caches.ContainsKey(ResourceCacheKind.NewTtfFonts))
            {
                caches.Add(ResourceCacheKind.NewTtfFonts, new CountThresholdFilter(this));
            }
            return (CountThresholdFilter)caches[ResourceCacheKind.NewTtfFonts];
        }
    }
    public ThresholdCollectionFilter GetSavedNewTtfFonts()
    {
        lock (syncRoot)
        {
            if (!caches.ContainsKey(ResourceCacheKind.SavedNewTtfFonts))
            {
                caches.Add(ResourceCacheKind.SavedNewTtfFonts, new ThresholdCollectionFilter(this));
            }
            return (ThresholdCollectionFilter)caches[ResourceCacheKind.SavedNewTtfFonts];
        }
    }
    public LimitedCache GetPreSavedNewTtfFonts()
    {
        lock (syncRoot)
        {
            if (!caches.ContainsKey(ResourceCacheKind.PreSavedNewTtfFonts))
            {
                caches.Add(ResourceCacheKind.PreSavedNewTtfFonts, new LimitedCache());
            }
            return (LimitedCache)caches[ResourceCacheKind.PreSavedNewTtfFonts];
        }
    }

    public CachedLookup GetColorSpaces()
    {
        lock (syncRoot)
        {
            if (!caches.ContainsKey(ResourceCacheKind.ColorSpaces))
            {
                caches.Add(ResourceCacheKind.ColorSpaces, new CachedLookup(this));
            }
            return (CachedLookup)caches[ResourceCacheKind.ColorSpaces];
        }
    }

    public StringKeyedCollection GetFontEncodedStreams()
    {
        lock (syncRoot)
        {
            if (!caches.ContainsKey(ResourceCacheKind.FontEncodedStreams))
            {
                caches.Add(ResourceCacheKind.FontEncodedStreams, new StringKeyedCollection());
            }
            return (StringKeyedCollection)caches[ResourceCacheKind.FontEncodedStreams];
        }
    }

    public BatchLimit GetIfonts()
    {
        lock (syncRoot)
        {
            if (!caches.ContainsKey(ResourceCacheKind.Ifonts))
            {
                caches.Add(ResourceCacheKind.Ifonts, new BatchLimit());
            }
            return (BatchLimit)caches[ResourceCacheKind.Ifonts];
        }
    }

    public StandardFontCache GetStandardIFont()
    {
        lock (syncRoot)
        {
            if (!caches.ContainsKey(ResourceCacheKind.StandardIFont))
            {
                caches.Add(ResourceCacheKind.StandardIFont, new StandardFontCache());
            }
            return (StandardFontCache)caches[ResourceCacheKind.StandardIFont];
        }
    }

    public ChartState GetIpdfFonts()
    {
        lock (syncRoot)
        {
            if (!caches.ContainsKey(ResourceCacheKind.Ipdffonts))
            {
                caches.Add(ResourceCacheKind.Ipdffonts, new ChartState(this));
            }
            return (ChartState)caches[ResourceCacheKind.Ipdffonts];
        }
    }
    public UnresolvedTtfFontCache GetNotResolvedNewTtfFonts()
    {
        lock (syncRoot)
        {
            if (!caches.ContainsKey(ResourceCacheKind.NotResolvedNewTtfFonts))
            {
                caches.Add(ResourceCacheKind.NotResolvedNewTtfFonts, new UnresolvedTtfFontCache());
            }
            return (UnresolvedTtfFontCache)caches[ResourceCacheKind.NotResolvedNewTtfFonts];
        }
    }
    /// <summary>
    /// Drops every cache under syncRoot. Caches already handed out keep working but are no
    /// longer reachable through this registry, and the next getter call builds a fresh one.
    /// </summary>
    internal void Clear()
    {
        lock (syncRoot)
        {
            caches.Clear();
        }
    }
    /// <summary>
    /// Prints the entry count, then each kind's name followed by that entry's own Dump output,
    /// holding the lock so no getter can add a kind mid-loop.
    /// </summary>
    internal void DumpAll()
    {
        lock (syncRoot)
        {
            Console.Out.WriteLine(String.Format("CachePriority.Default"));
            Console.Out.WriteLine(String.Format("Cached items count = {0}", caches.Count));
            foreach (ResourceCacheKind kind in caches.Keys)
            {
                ICacheEntry entry = caches[kind];
                Console.Out.WriteLine(String.Format("{0}:", kind));
                entry.Dump();
            }
        }
    }
    /// <summary>
    /// Empties the entry but keeps it registered, so the next getter returns the same, now empty,
    /// object. A kind with no entry yet is ignored.
    /// </summary>
    public void ResetEntry(ResourceCacheKind kind)
    {
        if (caches.ContainsKey(kind))
        {
            this.caches[kind].Clear();
        }
    }

    /// <summary>
    /// Implementation of thread-safe cache
    /// </summary>
    public class BoundedCache<T0, T1> : ICacheEntry where T1 : class
    {
        /// <summary>
        /// Separate from the registry lock; it serializes Add, Remove and Clear on this cache
        /// alone.
        /// </summary>
        private Object syncRoot = new Object();
        internal SynchronizedDictionary<T0, T1> items = new SynchronizedDictionary<T0, T1>();
        /// <summary>
        /// Keys in first-insertion order; the front is the next to be evicted when IsFull reports
        /// the limit.
        /// </summary>
        internal Queue<T0> insertionOrder = new Queue<T0>();

        public BoundedCache()
        {

        }

        /// <summary>
        /// Rebuilds the order queue without every occurrence of key, then drops the key from items;
        /// the whole queue is scanned each time.
        /// </summary>
        public virtual void Remove(T0 key)
        {
            lock (syncRoot)
            {
                Queue<T0> remaining = new Queue<T0>();
                while (insertionOrder.Count > 0)
                {
                    T0 item = insertionOrder.Dequeue();
                    if (!item.Equals(key))
                    {
                        remaining.Enqueue(item);
                    }
                }
                insertionOrder = remaining;

                items.Remove3(key);
            }
        }

        public virtual void Add(T0 key, T1 value)
        {
            lock (syncRoot)
            {
                // An existing key is overwritten in place and keeps its queue position, so an
                // update does not postpone its eviction.
                if (items.ContainsKey(key))
                {
                    items[key] = value;
                    return;
                }
                // Example with the default limit: keys A to J are present and K is new, so A is
                // dequeued and removed, then K is queued last, leaving ten entries.
                if (this.IsFull(items))
                {
                    if (insertionOrder.Count > 0)
                    {
                        T0 item = insertionOrder.Dequeue();
                        items.Remove3(item);
                    }
                }
                insertionOrder.Enqueue(key);
                items.Add3(key, value);
            }
        }

        /// <summary>
        /// Reads without the cache lock and reports true only when the indexer yields a non-null
        /// value, so a stored null reads as a miss.
        /// </summary>
        public virtual bool TryGetValue(T0 key, out T1 value)
        {
            if ((value = items[key]) != null)
                return true;

            return false;
        }

        /// <summary>
        /// Returns the live dictionary itself; writes through it bypass the order queue.
        /// </summary>
        public SynchronizedDictionary<T0, T1> GetEntries()
        {
            return items;
        }

        /// <summary>
        /// Prints one numbered line per key with the value's type name. Node values add their
        /// Author() text, FontBase values add a description plus parser output, and other values
        /// add nothing.
        /// </summary>
        public virtual void Dump()
        {
            int n = 0;
            foreach (T0 enumKey in items.Keys())
            {
                Object value = items[enumKey];
                String valueInfo = String.Empty;
                IDocumentNode3 node = value as IDocumentNode3;
                if (node != null)
                {
                    valueInfo = node.Author();
                }
                else if (value is FontBase)
                {
                    RuleSetBase font = (RuleSetBase)value;
                    valueInfo = String.Format("Font ({0}):{1}", font.GetDescription(), font.BuildParser().__ncb23ac2ea1a944ea435979dd());
                }

                Console.Out.WriteLine(String.Format("{0}. {1} = {2}", n, (value).GetType().Name, valueInfo));
                n++;
            }
        }

        public void Clear()
        {
            lock (syncRoot)
            {
                items.Clear();
                // The queue is replaced along with items so that later evictions do not target
                // keys that are gone.
                insertionOrder = new Queue<T0>();
            }
        }

        /// <summary>
        /// The default limit is ten. Add checks this before inserting a new key, so the count stays
        /// at the limit instead of passing it.
        /// </summary>
        protected virtual Boolean IsFull(SynchronizedDictionary<T0, T1> cache)
        {
            return cache.Count >= 10;
        }
    }

    /// <summary>
    /// Implementation of thread-safe cache
    /// </summary> 
    public class GuardedCache<T0, T1> : BoundedCache<T0, T1> where T0 : class where T1 : class
    {
        private readonly ResourceRegistry owner;

        protected GuardedCache(ResourceRegistry owner)
        {
            this.owner = owner;
        }

        public override void Add(T0 key, T1 value)
        {
            // Only the shared registry is refused, compared by reference; other owners pass
            // through to the bounded Add.
            if (owner == ResourceRegistry.GetShared())
                throw new ArgumentException("Result of CalculateResource procedure couldn't be stored in DefaultContext but should be saved on document level");
            base.Add(key, value);
        }
    }

    /// <summary>
    /// The surface the registry needs from any stored cache: DumpAll calls Dump and ResetEntry
    /// calls Clear.
    /// </summary>
    public interface ICacheEntry
    {

        void Dump();

        void Clear();
    }
}
