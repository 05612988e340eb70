/*
 * Reassembles a fixed-length byte array from pieces arriving in any order, keeping a sorted list
 * of ranges not yet written. The data is handed out only once that list is empty.
 */
using System.Collections.Generic;

namespace Aspose.Cells;

internal sealed partial class SparseBuffer
{
	private sealed partial class ByteRange
	{
		private int start;

		private int end;

		internal ByteRange(int start, int end)
		{
			this.start = start;
			this.end = end;
		}
	}

	private readonly short key;

	private readonly byte[] data;

	/// <summary>
	/// Half-open ranges in ascending order; the list starts as one range over the whole length.
	/// </summary>
	private readonly List<ByteRange> missingRanges = new List<ByteRange>();

	internal SparseBuffer(short key, int length)
	{
		this.key = key;
		data = new byte[length];
		missingRanges.Add(new ByteRange(0, length));
	}

	internal short GetKey()
	{
		return key;
	}

	internal byte[] GetCompleteData()
	{
		if (missingRanges.Count <= 0)
		{
			return data;
		}
		return null;
	}

	internal void WriteRange(short recordKey, int totalLength, byte[] source, int sourceOffset, int offset, int count)
	{
		int limit = offset + count;
		// Pieces with another key, another total length or an end past the buffer are dropped
		// silently.
		if (key != recordKey || data.Length != totalLength || limit > totalLength)
		{
			return;
		}
		if (count == 0)
		{
			// Only a zero-length buffer has the empty range (0, 0); an empty write at offset 0
			// clears it.
			if (offset == 0 && missingRanges.Count > 0 && missingRanges[0].End() == 0)
			{
				missingRanges.RemoveAt(0);
			}
			return;
		}
		int index = 0;
		while (index < missingRanges.Count)
		{
			ByteRange range = missingRanges[index];
			if (range.Start() >= limit)
			{
				break;
			}
			if (range.End() > offset)
			{
				// Only still-missing bytes are copied, so the first write of a byte wins. Example:
				// with [0,10) missing, writing 3..7 splits it into [0,3) and [7,10).
				int copyStart = System.Math.Max(range.Start(), offset);
				int copyEnd = System.Math.Min(range.End(), limit);
				System.Array.Copy(source, sourceOffset + copyStart - offset, data, copyStart, copyEnd - copyStart);
				if (copyStart == range.Start())
				{
					if (copyEnd == range.End())
					{
						missingRanges.RemoveAt(index--);
					}
					else
					{
						range.Start(copyEnd);
					}
				}
				else
				{
					if (copyEnd != range.End())
					{
						missingRanges.Insert(++index, new ByteRange(copyEnd, range.End()));
					}
					range.End(copyStart);
				}
			}
			index++;
		}
	}

	/// <summary>
	/// Marks everything missing again but leaves the old bytes in place.
	/// </summary>
	internal void Reset()
	{
		missingRanges.Clear();
		missingRanges.Add(new ByteRange(0, data.Length));
	}
}
