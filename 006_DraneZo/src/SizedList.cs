/*
 * Record at a given offset and length holding ordered stream segments, exposed by index, count and
 * array copy.
 */
using System.Collections.Generic;

internal sealed class SizedList : RecordBase2
{
	private List<StreamSegment2> segments = new List<StreamSegment2>();

	public StreamSegment2 this[int index] => segments[index];

	internal SizedList(long offset, long length)
		: base(offset, length)
	{
	}

	public int GetCount()
	{
		return segments.Count;
	}

	public StreamSegment2[] ToArray()
	{
		return segments.ToArray();
	}
}
