/*
 * Keeps a growable list of ints as an array plus a count of used slots, where only the first count
 * entries matter and later slots may hold stale values. Append methods grow the array when it is
 * full, while insert and remove methods shift the tail in place with Array.Copy. Search and sort
 * work on the used prefix, and the binary searches need that range sorted first, e.g. by Sort. The
 * array-taking constructors, SetBuffer, GetBuffer and ToArray(false) share arrays rather than
 * copying, so a write through either side shows on both.
 */
using System;

internal sealed class IndexList
{
	public IndexList(int capacity)
	{
		// A capacity of zero or less becomes 2.
		this.items = new int[((capacity > 0) ? capacity : 2)];
	}

	public IndexList()
	{
		this.items = new int[8];
	}

	/// <summary>
	/// The buffer becomes the backing store as is, and length is not checked against its size.
	/// </summary>
	public IndexList(int[] buffer, int length)
	{
		this.count = length;
		this.items = buffer;
	}

	public IndexList(int[] values)
	{
		this.count = values.Length;
		this.items = values;
	}

	public int Length()
	{
		return this.count;
	}

	public void Add(int value)
	{
		if (this.count >= this.items.Length)
		{
			// Growth doubles the array, e.g. 8 full slots become 16. An empty list on a
			// zero-length array gets 4 slots, since doubling 0 stays 0.
			int[] array = new int[(this.count == 0) ? 4 : (this.items.Length << 1)];
			Array.Copy(this.items, 0, array, 0, this.items.Length);
			this.items = array;
		}
		this.items[this.count++] = value;
	}

	public void AddCopies(int value, int times)
	{
		if (times < 1)
		{
			return;
		}
		if (times == 1)
		{
			this.Add(value);
			return;
		}
		int start = this.count;
		if (start + times > this.items.Length)
		{
			// Grows to start plus the larger of 1.5 × times and start, e.g. start 10 and times 4
			// give 10 + max(6, 10) = 20 slots.
			int[] array = new int[start + Math.Max(times + (times >> 1), start)];
			Array.Copy(this.items, 0, array, 0, start);
			this.items = array;
		}
		ArrayUtil.FillInts(this.items, start, start + times, value);
		this.count += times;
	}

	public void AddRange(int[] values)
	{
		this.AddSegment(values, 0, values.Length);
	}

	public void AddSegment(int[] values, int offset, int length)
	{
		if (this.count + length > this.items.Length)
		{
			// Uses the same growth rule as AddCopies. AddRange and AddAll both come through here,
			// and AddAll reads only the other list's used prefix.
			int[] array = new int[this.count + Math.Max(length + (length >> 1), this.count)];
			Array.Copy(this.items, 0, array, 0, this.count);
			this.items = array;
		}
		Array.Copy(values, offset, this.items, this.count, length);
		this.count += length;
	}

	public void AddAll(IndexList other)
	{
		this.AddSegment(other.items, 0, other.Length());
	}

	public void AddSequence(int start, int length, int step)
	{
		this.EnsureCapacity(length);
		int oldCount = this.count;
		int[] array = this.items;
		if (oldCount + length > array.Length)
		{
			array = new int[oldCount + Math.Max(length + (length >> 1), oldCount)];
			Array.Copy(this.items, 0, array, 0, oldCount);
			this.items = array;
		}
		// Writes an arithmetic run, e.g. start 5, length 3 and step 2 append 5, 7, 9.
		for (int i = 0; i < length; i++)
		{
			array[oldCount + i] = start;
			start += step;
		}
		this.count = oldCount + length;
	}

	public int Capacity()
	{
		return this.items.Length;
	}

	/// <summary>
	/// Bounds come from the array, not count, so indexes between count and capacity reach stale
	/// slots without an error.
	/// </summary>
	[global::System.Runtime.CompilerServices.IndexerName("cjlu")]
	public int this[int index]
	{
		get
		{
			return this.items[index];
		}
		set
		{
			this.items[index] = value;
		}
	}

	internal int Last()
	{
		// On an empty list this reads index -1, which throws IndexOutOfRangeException.
		return this.items[this.count - 1];
	}

	internal int Pop()
	{
		if (this.count < 1)
		{
			throw new global::Aspose.Cells.CellsException(global::Aspose.Cells.ExceptionType.InvalidData, global::StringTable.xjd(-301367881));
		}
		this.count--;
		return this.items[this.count];
	}

	internal void Push(int value)
	{
		this.EnsureCapacity(1);
		this.items[this.count++] = value;
	}

	internal void Reset()
	{
		this.count = 0;
		// Unlike Clear, this drops the old array, so a buffer taken earlier by GetBuffer no longer
		// backs the list.
		this.items = new int[8];
	}

	internal void ResetWithCapacity(int capacity)
	{
		this.count = 0;
		this.items = new int[capacity];
	}

	internal void Clear()
	{
		this.count = 0;
	}

	internal void EnsureCapacity(int extra)
	{
		if (this.count + extra > this.items.Length)
		{
			// Grows to twice the needed size, e.g. count 8 and extra 1 give 18 slots.
			int[] array = new int[(this.count + extra) << 1];
			Array.Copy(this.items, 0, array, 0, this.count);
			this.items = array;
		}
	}

	internal void RemoveRange(int index, int length)
	{
		// Slides the tail left over the removed range. For example, count 10, index 2 and length 3
		// copy 5 items from 5 to 2, leaving count 7.
		int end = index + length;
		if (end < this.count)
		{
			Array.Copy(this.items, end, this.items, index, this.count - end);
		}
		this.count -= length;
	}

	internal void RemoveAt(int index)
	{
		this.RemoveRange(index, 1);
	}

	/// <summary>
	/// Removes in place every value below limit, or above it when removeGreater is set, and keeps
	/// the order of the rest. A backward scan marks runEnd as one past each run of removed values,
	/// and the next kept value slides the tail to just after itself. For [1,5,2,6] with limit 3,
	/// the final list is [5,6] with count 2.
	/// </summary>
	internal void RemoveBelow(int limit, bool removeGreater)
	{
		int[] array = this.items;
		int length = this.count;
		int runEnd = -1;
		for (int i = length - 1; i > -1; i--)
		{
			bool remove = removeGreater ? (array[i] > limit) : (array[i] < limit);
			if (remove)
			{
				if (runEnd < 0)
				{
					runEnd = i + 1;
				}
				continue;
			}
			if (runEnd > -1)
			{
				if (length > runEnd)
				{
					Array.Copy(array, runEnd, array, i + 1, length - runEnd);
					length -= runEnd - i - 1;
				}
				else
				{
					length = i + 1;
				}
				runEnd = -1;
			}
		}
		// A run still open here reaches index 0, so the survivors move to the front.
		if (runEnd > -1)
		{
			Array.Copy(array, runEnd, array, 0, length - runEnd);
			length -= runEnd;
		}
		this.count = length;
	}

	internal void Insert(int index, int value)
	{
		this.EnsureCapacity(1);
		if (index < this.count)
		{
			Array.Copy(this.items, index, this.items, index + 1, this.count - index);
		}
		this.items[index] = value;
		this.count++;
	}

	internal void InsertRange(int index, int[] values, int offset, int length)
	{
		this.EnsureCapacity(length);
		if (index < this.count)
		{
			Array.Copy(this.items, index, this.items, index + length, this.count - index);
		}
		Array.Copy(values, offset, this.items, index, length);
		this.count += length;
	}

	internal void InsertCopies(int index, int value, int times)
	{
		this.EnsureCapacity(times);
		if (index < this.count)
		{
			Array.Copy(this.items, index, this.items, index + times, this.count - index);
		}
		ArrayUtil.FillInts(this.items, index, index + times, value);
		this.count += times;
	}

	/// <summary>
	/// Adds delta to every used element from index to the end.
	/// </summary>
	internal void OffsetFrom(int index, int delta)
	{
		int[] array = this.items;
		for (int i = this.count - 1; i >= index; i--)
		{
			array[i] += delta;
		}
	}

	internal void OffsetRange(int index, int length, int delta)
	{
		int[] array = this.items;
		for (int i = index + length - 1; i >= index; i--)
		{
			array[i] += delta;
		}
	}

	internal int[] ToArray(bool copy)
	{
		// The internal array is returned only when copy is false and the array is exactly full.
		// Otherwise the caller gets a trimmed copy.
		if (!copy && this.items.Length == this.count)
		{
			return this.items;
		}
		int[] array = new int[this.count];
		Array.Copy(this.items, array, this.count);
		return array;
	}

	internal int BinarySearch(int value)
	{
		// Follows Array.BinarySearch: it returns the index when found, else the bitwise complement
		// of the insertion point.
		return Array.BinarySearch<int>(this.items, 0, this.count, value);
	}

	internal int BinarySearchFrom(int value, int start)
	{
		return Array.BinarySearch<int>(this.items, start, this.count - start, value);
	}

	internal int BinarySearchRange(int value, int start, int length)
	{
		return Array.BinarySearch<int>(this.items, start, length, value);
	}

	internal int[] GetBuffer()
	{
		return this.items;
	}

	internal void SetBuffer(int[] buffer, int length)
	{
		this.count = length;
		this.items = buffer;
	}

	internal bool TryReserve(int threshold, int extra)
	{
		// A threshold below -1 is a percentage of capacity, e.g. -26 means 25%, and -1 means half.
		if (threshold < -1)
		{
			threshold = (int)(this.items.Length * (-threshold - 1) / 100f);
		}
		else if (threshold < 0)
		{
			threshold = this.items.Length / 2;
		}
		if (extra < 0)
		{
			extra = this.items.Length / 2;
		}
		if (extra > threshold)
		{
			threshold = extra;
		}
		if (this.items.Length - this.count < threshold)
		{
			return false;
		}
		// The reallocation can also shrink the array. With capacity 100, count 40, threshold -26
		// and extra 10, the free 60 slots meet 25, so the array becomes 50 slots.
		int[] array = new int[this.count + extra];
		Array.Copy(this.items, 0, array, 0, this.count);
		this.items = array;
		return true;
	}

	internal void Sort()
	{
		Array.Sort<int>(this.items, 0, this.count);
	}

	internal bool Contains(int value)
	{
		int length = this.Length();
		int i = 0;
		while (i < length)
		{
			if (this.items[i] == value)
			{
				return true;
			}
			i++;
		}
		return false;
	}

	internal int IndexOf(int value)
	{
		int length = this.Length();
		int i = 0;
		while (i < length)
		{
			if (this.items[i] == value)
			{
				return i;
			}
			i++;
		}
		return -1;
	}

	internal bool ContainsAny(IndexList other)
	{
		int length = other.Length();
		int i = 0;
		while (i < length)
		{
			// Runs a linear Contains for each element of other, which costs length × length
			// checks.
			if (this.Contains(other[i]))
			{
				return true;
			}
			i++;
		}
		return false;
	}

	internal IndexList Clone()
	{
		IndexList copy = new IndexList();
		copy.count = this.count;
		// Keeps the same capacity but gets its own array, so later changes don't affect this list.
		copy.items = new int[this.items.Length];
		Array.Copy(this.items, 0, copy.items, 0, this.count);
		return copy;
	}

	/// <summary>
	/// Backing store, whose length is the capacity.
	/// </summary>
	private int[] items;

	/// <summary>
	/// Number of used entries at the front of items.
	/// </summary>
	private int count;
}
