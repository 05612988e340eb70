/*
 * Thread-safe cache holding one CacheEntry2 per DrawingSettings key. The dictionary is created
 * lazily and entries are built on first request under a lock, so concurrent callers get the same
 * instance.
 */
using System.Collections.Generic;

internal sealed class KeyedInstanceCache {
	private Dictionary<DrawingSettings, CacheEntry2> cache;

	private object syncRoot = new object();

	internal CacheEntry2 GetOrCreate(DrawingSettings settings) {
		if (settings == null) {
			throw new System.ArgumentNullException();
		}
		lock (syncRoot) {
			if (cache == null) {
				cache = new Dictionary<DrawingSettings, CacheEntry2>();
			}
			// Keys match through DrawingSettings' own Equals and GetHashCode.
			if (!cache.TryGetValue(settings, out CacheEntry2 value)) {
				value = new CacheEntry2(settings);
				cache[settings] = value;
			}
			return value;
		}
	}
}
