/*
 * Table type wrapping a list of RepeatGroup entries, with a count, indexed access and an array
 * view.
 */
using System.Collections.Generic;
using DraneZo;

internal sealed class Item3 : TableBase
{
	private readonly List<RepeatGroup> groups = new List<RepeatGroup>();

	internal Item3(long totalSizeBytes, long likelyFreeSeek)
		: base(totalSizeBytes, likelyFreeSeek)
	{
	}

	internal int GetCount()
	{
		return groups.Count;
	}

	[System.Runtime.CompilerServices.IndexerName("Group")]
	internal RepeatGroup this[int index] => groups[index];

	public RepeatGroup[] GetEntries()
	{
		// Returns a copy, so callers cannot change the list.
		return groups.ToArray();
	}
}
