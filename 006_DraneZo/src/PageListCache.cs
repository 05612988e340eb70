/// <summary>
/// Caches channel lists keyed by PDF objects through the page store's loader, storing entries only
/// below a size limit; the two-argument store override throws, so callers must use the sized
/// overload.
/// </summary>
internal sealed class PageListCache : PageStore.Loader<IPdfObject, System.Collections.Generic.List<IChannel>>
	{
		private int	maxBatchCount = 100;
		private int	maxEntrySize = 2000;
		public PageListCache(PageStore store) : base(store)
		{
		}

		public override bool __n5a4a24d05d63651ad49c5e19(IPdfObject key, out System.Collections.Generic.List<IChannel> value)
		{
			return base.__n5a4a24d05d63651ad49c5e19(key, out value);
		}

		public override void __n37aba995004094d2cdee72b6(IPdfObject key, System.Collections.Generic.List<IChannel> value)
		{
			throw new System.NotSupportedException(StringTable.gike(-259435573));
		}

		public void __n37aba995004094d2cdee72b6(IPdfObject key, System.Collections.Generic.List<IChannel> value, long size)
		{
			// Oversized entries are dropped silently: size 1999 is stored, 2000 is not.
			if (size < maxEntrySize)
			{
				base.__n37aba995004094d2cdee72b6(key, value);
			}
		}

		protected override bool __ne8e59f61cbb9419ac01add08(EntryBatch<IPdfObject, System.Collections.Generic.List<IChannel>> batch)
		{
			// Returns true once a batch reaches 100 entries.
			return batch.Count >= maxBatchCount;
		}
	}
