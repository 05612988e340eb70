/*
 * Keeps distinct ints in ascending order in a growable array with a separate count, using
 * Array.BinarySearch for lookups and insertion points. Results follow that method's convention: an
 * index when found, else the complement of the insertion index. Hinted lookup and add start from a
 * caller's guess, and inserting doubles the array when it is full.
 */
using System;
using Aspose.Cells;

internal sealed class SortedIntList
{
	private int[] items;

	private int count;

	public int GetCount()
	{
		return count;
	}

	public int this[int index]
	{
		get
		{
			return items[index];
		}
		set
		{
			// A written value must stay strictly between its neighbours, which keeps the order
			// with no duplicates.
			if ((index > 0 && value <= items[index - 1]) || (index < count - 1 && value >= items[index + 1]))
			{
				throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301367845));
			}
			items[index] = value;
		}
	}

	public SortedIntList()
	{
		items = new int[8];
	}

	public SortedIntList(int capacity)
	{
		items = new int[capacity];
	}

	internal void Reset()
	{
		count = 0;
		items = new int[8];
	}

	internal void Reset(int capacity)
	{
		count = 0;
		items = new int[capacity];
	}

	internal void Clear()
	{
		// Keeps the array, unlike Reset, which also allocates a new one.
		count = 0;
	}

	public int IndexOf(int value)
	{
		if (count < 1)
		{
			return -1;
		}
		return Array.BinarySearch(items, 0, count, value);
	}

	public int IndexOf(int value, int hint)
	{
		if (count < 1)
		{
			return -1;
		}
		if (hint < 0)
		{
			// A negative hint is read as an encoded insertion index, so -4 becomes 3.
			hint = -hint - 1;
		}
		if (hint >= count)
		{
			hint = count - 1;
			int last = items[hint];
			if (last == value)
			{
				return hint;
			}
			// The value is larger than the last item, so it belongs at the end and the result
			// encodes insertion index count.
			if (last < value)
			{
				return -count - 1;
			}
			return Array.BinarySearch(items, 0, count, value);
		}
		int current = items[hint];
		if (current == value)
		{
			return hint;
		}
		if (current < value)
		{
			hint++;
			if (hint == count)
			{
				return -hint - 1;
			}
			return Array.BinarySearch(items, hint, count - hint, value);
		}
		if (hint == 0)
		{
			return -1;
		}
		current = items[hint];
		if (current == value)
		{
			return hint;
		}
		if (current < value)
		{
			return -hint - 1;
		}
		if (hint == 0)
		{
			return -1;
		}
		// Here items[hint] is above the value, so only the range before it is searched.
		return Array.BinarySearch(items, 0, hint, value);
	}

	public bool TryAdd(int value)
	{
		if (count < 1)
		{
			items[0] = value;
			count = 1;
			return true;
		}
		int index = Array.BinarySearch(items, 0, count, value);
		if (index > -1)
		{
			return false;
		}
		// A duplicate returns false; otherwise the complement decodes to the insertion index.
		InsertAt(value, -index - 1);
		return true;
	}

	public bool TryAdd(int value, int hint)
	{
		if (count < 1)
		{
			items[0] = value;
			count = 1;
			return true;
		}
		int index = IndexOf(value, hint);
		if (index > -1)
		{
			return false;
		}
		InsertAt(value, -index - 1);
		return true;
	}

	public void InsertAt(int value, int index)
	{
		// The caller must pass the sorted position, and nothing checks it. Inserting 7 at 2 into a
		// full [2,5,9] doubles the array to length 6 and gives [2,5,7,9].
		if (index == count)
		{
			if (items.Length == count)
			{
				int[] destinationArray = new int[count * 2];
				Array.Copy(items, 0, destinationArray, 0, count);
				items = destinationArray;
			}
			items[index] = value;
		}
		else if (items.Length == count)
		{
			int[] array = new int[count * 2];
			if (index > 0)
			{
				Array.Copy(items, 0, array, 0, index);
			}
			Array.Copy(items, index, array, index + 1, count - index);
			array[index] = value;
			items = array;
		}
		else
		{
			Array.Copy(items, index, items, index + 1, count - index);
			items[index] = value;
		}
		count++;
	}

	public bool Contains(int value)
	{
		if (count < 1)
		{
			return false;
		}
		return Array.BinarySearch(items, 0, count, value) > -1;
	}

	public int[] ToArray(bool allowShared)
	{
		// When the array is full, the internal array itself is returned, so later setter writes
		// show through.
		if (allowShared && count == items.Length)
		{
			return items;
		}
		int[] array = new int[count];
		Array.Copy(items, 0, array, 0, count);
		return array;
	}
}
