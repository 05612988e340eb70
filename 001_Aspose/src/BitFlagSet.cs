/*
 * Keeps a growable list of long values in an array, where only the first count slots are live and
 * the rest is spare capacity. Single-item adds double the capacity when the array is full, while
 * bulk adds grow by the added length or by doubling, depending on the sizes. Removals shift later
 * items down in place, and RemoveDuplicates can keep or drop the original order. ToArray and
 * GetBuffer may hand out the backing array itself, so writes through it change the list.
 */
using System;

internal sealed class BitFlagSet
{
	private long[] items;

	private int count;

	internal BitFlagSet(int capacity)
	{
		items = new long[capacity];
	}

	internal int GetCount()
	{
		return count;
	}

	internal void Add(long value)
	{
		if (count == items.Length)
		{
			// Doubling an empty buffer would still give zero slots, so at least one is made; for
			// example, capacity 0 grows to 1, then 2, then 4.
			long[] array = new long[Math.Max(count << 1, 1)];
			Array.Copy(items, 0, array, 0, count);
			items = array;
		}
		items[count++] = value;
	}

	internal void AddFilled(long value, int length)
	{
		if (count + length > items.Length)
		{
			long[] array;
			// A block at least as long as the capacity might not fit in a doubled buffer, so the
			// buffer grows by exactly length; for example, capacity 4, count 3 and length 5 give 9
			// slots.
			if (items.Length <= length)
			{
				array = new long[items.Length + length];
			}
			else
			{
				array = new long[items.Length << 1];
			}
			Array.Copy(items, 0, array, 0, count);
			items = array;
		}
		ArrayUtil.FillLongs(items, count, count + length, value);
		count += length;
	}

	internal void AddRange(long[] values, int start, int length)
	{
		if (count + length > items.Length)
		{
			long[] array;
			if (items.Length <= length)
			{
				array = new long[items.Length + length];
			}
			else
			{
				array = new long[items.Length << 1];
			}
			Array.Copy(items, 0, array, 0, count);
			items = array;
		}
		Array.Copy(values, start, items, count, length);
		count += length;
	}

	/// <summary>
	/// position must lie in 0..count; when the buffer is full, the tail is copied one slot to the
	/// right in the new buffer, which leaves the gap at position.
	/// </summary>
	internal void InsertAt(long value, int position)
	{
		if (count == items.Length)
		{
			long[] array = new long[Math.Max(count << 1, 1)];
			Array.Copy(items, 0, array, 0, position);
			Array.Copy(items, position, array, position + 1, count - position);
			items = array;
		}
		else
		{
			Array.Copy(items, position, items, position + 1, count - position);
		}
		items[position] = value;
		count++;
	}

	[System.Runtime.CompilerServices.IndexerName("Item")]
	internal long this[int index]
	{
		get
		{
			return items[index];
		}
		set
		{
			items[index] = value;
		}
	}

	/// <summary>
	/// The caller must make sure the list is not empty; the value stays in the buffer and only
	/// count shrinks.
	/// </summary>
	internal long Pop()
	{
		count--;
		return items[count];
	}

	/// <summary>
	/// end is exclusive; for example, count 10, start 2 and end 5 move items 5..9 to slots 2..6 and
	/// leave count at 7.
	/// </summary>
	internal void RemoveRange(int start, int end)
	{
		if (count > end)
		{
			Array.Copy(items, end, items, start, count - end);
		}
		count -= end - start;
	}

	internal long[] ToArray(bool copy)
	{
		if (!copy && items.Length == count)
		{
			return items;
		}
		long[] array = new long[count];
		Array.Copy(items, 0, array, 0, count);
		return array;
	}

	internal long[] CopyRange(int start, int length)
	{
		long[] array = new long[length];
		Array.Copy(items, start, array, 0, length);
		return array;
	}

	internal long[] GetBuffer()
	{
		return items;
	}

	internal bool Contains(long value)
	{
		if (count > 0)
		{
			for (int i = 0; i < count; i++)
			{
				if (items[i] == value)
				{
					return true;
				}
			}
		}
		return false;
	}

	internal void Remove(long value)
	{
		if (count <= 0)
		{
			return;
		}
		for (int i = 0; i < count; i++)
		{
			if (items[i] == value)
			{
				count--;
				Array.Copy(items, i + 1, items, i, count - i);
				break;
			}
		}
	}

	/// <summary>
	/// Only items from start on are compared, and with fewer than two of them nothing changes.
	/// </summary>
	internal void RemoveDuplicates(int start, bool keepOrder)
	{
		if (count < start + 2)
		{
			return;
		}
		if (keepOrder)
		{
			start--;
			// Scans backward and drops each item that has an equal item earlier in the range, so
			// first occurrences keep their order; [a,b,a,c] becomes [a,b,c].
			for (int current = count - 1; current > start; current--)
			{
				long value = items[current];
				int other = current - 1;
				while (other > start)
				{
					if (value != items[other])
					{
						other--;
						continue;
					}
					count--;
					if (current < count)
					{
						Array.Copy(items, current + 1, items, current, count - current);
					}
					break;
				}
			}
			return;
		}
		// A duplicate is overwritten by the last live item and then rechecked through j--, so
		// order can change; [a,a,b,c] becomes [a,c,b].
		for (int i = start; i < count; i++)
		{
			long value = items[i];
			for (int j = i + 1; j < count; j++)
			{
				if (value == items[j])
				{
					count--;
					items[j] = items[count];
					j--;
				}
			}
		}
	}
}
