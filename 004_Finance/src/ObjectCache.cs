/*
 * Lazily creates one BufferCache per DisplayStyle key and returns the same instance for repeated
 * keys. Creating the dictionary, looking up and inserting all happen under one lock, so concurrent
 * callers with equal keys share a single buffer; a null key throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;

internal sealed class ObjectCache {
    private Dictionary<DisplayStyle, BufferCache> cache;
    private object syncRoot = new object();
    public ObjectCache() : base() {
    }
    internal BufferCache GetOrAdd(DisplayStyle hfNode) {
        if (hfNode == null) {
            throw new ArgumentNullException();
        }
        object obj = this.syncRoot;
        lock (obj) {
            if (this.cache == null) {
                this.cache = new Dictionary<DisplayStyle, BufferCache>();
            }
            BufferCache buffer;
            if (!this.cache.TryGetValue(hfNode, out buffer)) {
                buffer = new BufferCache(hfNode);
                this.cache[hfNode] = buffer;
            }
            return buffer;
        }
    }
}
