/*
 * A RangeBase that holds a position and an entry list; GetEntries builds a new array from the list
 * on every call.
 */
using System.Collections.Generic;

internal sealed class EntryBatch : RangeBase
{
	private int position;

	private List<TrackedEntry> entries = new List<TrackedEntry>();

	internal EntryBatch(long start, long end) : base(start, end)
	{
	}

	public int GetPosition()
	{
		return position;
	}

	public TrackedEntry[] GetEntries()
	{
		return entries.ToArray();
	}
}
