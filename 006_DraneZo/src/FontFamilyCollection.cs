/*
 * Gathers font sources from registered providers into a lazily built FontFamilyCache and answers
 * font and family-name queries from it. The cache is built on first use by running each provider's
 * Execute and copying all returned sources into one array. Providers added after that are not
 * collected. Building is guarded by syncRoot with double-checked locking.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections.Concurrent;

internal sealed class FontFamilyCollection : FontResolverBase2
{
    private object syncRoot;
    private List<ArgumentInvoker2> providers;
    private FontFamilyCache cache;
    public FontFamilyCollection() {
        syncRoot = new object();
        providers = new List<ArgumentInvoker2>();
    }
    public FontFamilyCollection AddItem(ArgumentInvoker2 facade) {
        lock (syncRoot) {
            providers.Add(facade);
            return this;
        }
    }
    
    [SkipPort(false)]
    private FontFamilyCache BuildCache() {
        FontFamilyCollection.Collector collector = new FontFamilyCollection.Collector();
        collector.items = new List<StreamSourceBase>();
        if (providers != null) {
            providers.ForEach(new Action<ArgumentInvoker2>(collector.Collect));
        }
        return new FontFamilyCache(collector.items.ToArray());
    }
    
    public override ItemSettings FindFont(string name, System.Drawing.FontStyle style) { return GetCache().CreateFont(name, style, false); }
    public System.Collections.Generic.IList<string> GetFamilyNames() { return GetCache().GetFontNames(); }
    /// <summary>
    /// Clears fonts in the existing cache, building the cache first if needed. It does not run the
    /// providers again.
    /// </summary>
    public void Refresh() {
        lock (syncRoot) {
            GetCache().ClearFonts();
        }
    }
    
    private FontFamilyCache GetCache() {
        {
            if (cache == null) {
                lock (syncRoot) {
                    if (cache == null) {
                        cache = BuildCache();
                    }
                }
            }
            return cache;
        }
    }
    private sealed class Collector
    {
        public List<StreamSourceBase> items;
        /// <summary>
        /// Appends every source the provider yields, so items must be assigned before this runs.
        /// </summary>
        internal void Collect(ArgumentInvoker2 gdiFacade) {
            foreach (StreamSourceBase font in gdiFacade.Execute()) {
                items.Add(font);
            }
        }
    }
}
