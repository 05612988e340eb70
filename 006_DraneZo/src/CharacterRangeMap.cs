/*
 * Maps an integer index to a value through sorted, non-overlapping ranges, each with a start, an
 * end and a base value. Load validates the given RangeEntry list once and stores the ranges in
 * three parallel arrays. MapIndex binary-searches the starts to find the range that holds the
 * index, then leaves the final result to the subclass's MapRange. GetLength reports one past the
 * largest value plus range width seen during loading.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal abstract class CharacterRangeMap : IntSetBase
{
	private int[] starts;

	private int[] ends;

	private int[] values;

	/// <summary>
	/// Receives the looked-up index, the start of the range that contains it and that range's
	/// value.
	/// </summary>
	public abstract int MapRange(int index, int start, int value);

	/// <summary>
	/// Stays -1, giving a length of 0, when the entry list is empty.
	/// </summary>
	private int maxIndex = -1;

	public CharacterRangeMap(List<object> entries)
	{
		Load(entries);
	}

	public override int GetKind()
	{
		return IntSetBase.ewrx;
	}

	public override List<object> GetEntries()
	{
		List<object> list = new List<object>();
		if (starts != null)
		{
			int i = 0;
			for (int count = starts.Length; i < count; i++)
			{
				list.Add(new IntSetBase.RangeEntry(starts[i], ends[i], values[i]));
			}
		}
		return list;
	}

	public override int GetLength()
	{
		return maxIndex + 1;
	}

	public override int MapIndex(int index)
	{
		// Correct only because Load rejects any start that does not lie above the previous end,
		// which keeps the starts ascending and unique.
		int position = Array.BinarySearch(starts, index);
		int result;
		if (position >= 0)
		{
			result = this.MapRange(index, starts[position], values[position]);
		}
		else
		{
			// A miss returns the complement of the insertion point. For starts {10, 20} and index
			// 15, position is -2, so insertAt is 1 and is then decremented to 0. The range
			// starting at 10 is used only if 15 is no greater than its end.
			int insertAt = -(position + 1);
			// The index lies below the first start.
			if (insertAt == 0)
			{
				result = -1;
			}
			else if (index > ends[--insertAt])
			{
				result = -1;
			}
			else
			{
				result = this.MapRange(index, starts[insertAt], values[insertAt]);
			}
		}
		return result;
	}

	private void Load(List<object> entries)
	{
		int count = 0;
		int size = entries.Count;
		int previousEnd = -1;
		int max = -1;
		int[] startArray = new int[size];
		int[] endArray = new int[size];
		int[] valueArray = new int[size];
		IValueCell<object> iterator = new ListIterator<object>(entries);
		while (iterator.HasValue())
		{
			object item = iterator.GetValue();
			if (item is IntSetBase.RangeEntry)
			{
				IntSetBase.RangeEntry entry = (IntSetBase.RangeEntry)item;
				int start = entry.ewsb();
				int end = entry.ewsc();
				int value = entry.ewsd();
				if (start < 0 || start > ushort.MaxValue)
				{
					throw new Exception(StringTable5.Lookup(-843587861) + start + StringTable5.Lookup(-844753871) + end + StringTable5.Lookup(-843587954));
				}
				if (end < 0 || end > ushort.MaxValue)
				{
					throw new Exception(StringTable5.Lookup(-843587861) + start + StringTable5.Lookup(-844753871) + end + StringTable5.Lookup(-843587931));
				}
				if (start > end)
				{
					throw new Exception(StringTable5.Lookup(-843587861) + start + StringTable5.Lookup(-844753871) + end + StringTable5.Lookup(-843587906));
				}
				// A start at or below the previous end is rejected, so no two ranges share a
				// code and every start is unique.
				if (start <= previousEnd)
				{
					throw new Exception(StringTable5.Lookup(-843587737) + start + StringTable5.Lookup(-844753871) + end + StringTable5.Lookup(-844753667));
				}
				if (value < 0)
				{
					throw new Exception(StringTable5.Lookup(-843587835) + value);
				}
				startArray[count] = start;
				endArray[count] = (previousEnd = end);
				valueArray[count] = value;
				// Range width added to the value. For start 65, end 90 and value 0 this gives 25,
				// so a map holding only that range has a length of 26.
				int last = value + (end - start);
				if (last > max)
				{
					max = last;
				}
				count++;
			}
			else
			{
				// Any item that is not a RangeEntry aborts the whole load. No arrays are assigned
				// in that case.
				throw new Exception(StringTable5.Lookup(-843587801) + item);
			}
		}
		// Every item either fills one slot or throws, so all three arrays end up exactly full.
		this.starts = startArray;
		this.ends = endArray;
		this.values = valueArray;
		this.maxIndex = max;
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append('{');
		int i = 0;
		for (int count = starts.Length; i < count; i++)
		{
			if (i > 0)
			{
				stringBuilder.Append(',');
			}
			stringBuilder.Append('[');
			stringBuilder.Append(starts[i].ToString());
			stringBuilder.Append('-');
			stringBuilder.Append(ends[i].ToString());
			stringBuilder.Append(StringTable5.Lookup(-843587640));
			stringBuilder.Append(values[i].ToString());
		}
		stringBuilder.Append('}');
		return stringBuilder.ToString();
	}
}
