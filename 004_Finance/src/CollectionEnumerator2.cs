/*
 * Indexes through a SegmentList for non-generic enumeration; position starts at -1, so the first
 * MoveNext reaches entry 0, and Current is null outside 0 to Count-1.
 */
using System;
using System.Collections;

internal sealed class CollectionEnumerator2 : IEnumerator
{
	private SegmentList list;

	private int position;

	internal CollectionEnumerator2(SegmentList segmentList)
	{
		list = segmentList;
		position = -1;
	}

	public bool MoveNext()
	{
		position++;
		return position < list.Count;
	}

	public object Current
	{
		get
		{
			if (position < 0 || position >= list.Count)
			{
				return null;
			}
			return list.GetEntry(position);
		}
	}

	public void Reset()
	{
		position = -1;
	}
}
