/*
 * Rejects a null source, then reports Size from a store that is taken from that source once, at
 * construction.
 */
using System;

internal sealed class ReadOnlyCounter : IDigestProvider
{
	public ReadOnlyCounter(fuy source)
	{
		this.source = (source ?? throw new ArgumentNullException(StringTable.xjd(-301614109)));
		this.store = source.GetSource().aqus();
	}

	public int Size()
	{
		return this.store.ayxa();
	}

	private readonly fuy source;

	private readonly fqw store;
}
