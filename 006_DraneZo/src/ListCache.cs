/*
 * Caches lists of IContentWriter2 per IStreamObject; entries go in only through Store, and IsFull
 * reports the cache full at 100 entries.
 */
using System;
using System.Collections.Generic;

internal sealed class ListCache : ResourceRegistry.GuardedCache<IStreamObject, List<IContentWriter2>>
{
	private int maxEntries = 100;

	private int maxSize = 2000;

	public ListCache(ResourceRegistry registry)
		: base(registry)
	{
	}

	public override bool TryGetValue(IStreamObject key, out List<IContentWriter2> value)
	{
		return base.TryGetValue(key, out value);
	}

	public override void Add(IStreamObject key, List<IContentWriter2> value)
	{
		// Always throws, so every insertion must pass a size through Store.
		throw new NotSupportedException(StringDecoder2.GetString(1581159248));
	}

	public void Store(IStreamObject key, List<IContentWriter2> value, long size)
	{
		// Strictly below the limit: size 1999 is cached, 2000 is silently skipped.
		if (size < maxSize)
		{
			base.Add(key, value);
		}
	}

	protected override bool IsFull(SynchronizedDictionary<IStreamObject, List<IContentWriter2>> entries)
	{
		return entries.Count >= maxEntries;
	}
}
