/*
 * Holds a list of RangeTable entries, empty at construction, read through a count, an indexer and
 * an array snapshot.
 */
using System.Collections.Generic;

internal sealed class GlyphEntryList : GlyphTableBase
{
	private List<RangeTable> ranges = new List<RangeTable>();

	internal GlyphEntryList(long value)
		: base(value)
	{
	}

	public int EntryCount()
	{
		return ranges.Count;
	}

	public RangeTable this[int index]
	{
		get
		{
			return ranges[index];
		}
	}

	public RangeTable[] GetEntries()
	{
		return ranges.ToArray();
	}
}
