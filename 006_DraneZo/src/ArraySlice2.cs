/*
 * A view over a range of a T array, given by a start offset and a length. Its indexer, copy,
 * reverse and fill operations all read and write the shared backing array in place. Sub-slices and
 * the conversion to ArraySlice keep the same array reference, so writes through any of them are
 * seen by all of them; only ToArray makes an independent copy.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

internal partial struct ArraySlice2<T>
{
	private T[] items;

	private readonly int start;

	private readonly int length;

	public ArraySlice2(T[] array, int offset, int count)
	{
		start = offset;
		length = count;
		// A null array is accepted only as an empty slice, and it is replaced by a zero-length
		// array so later members do not dereference null.
		if (array == null)
		{
			if (offset != 0 || count != 0)
			{
				throw new ArgumentException(StringTable5.Lookup(-843772865));
			}
			items = new T[0];
		}
		else
		{
			items = array;
		}
	}

	public static implicit operator ArraySlice2<T>(T[] array)
	{
		return new ArraySlice2<T>(array);
	}

	public static implicit operator ArraySlice<T>(ArraySlice2<T> slice)
	{
		return new ArraySlice<T>(slice.items, slice.start, slice.length);
	}

	/// <summary>
	/// Offsets are relative to this slice: with start 2 and length 5, SliceFrom(3) gives start 5
	/// and length 2.
	/// </summary>
	public ArraySlice2<T> SliceFrom(int index)
	{
		return new ArraySlice2<T>(items, start + index, length - index);
	}

	public ArraySlice2<T> Slice(int index, int count)
	{
		return new ArraySlice2<T>(items, start + index, count);
	}

	public void CopyTo(ArraySlice2<T> destination)
	{
		if (!TryCopyTo(destination))
		{
			throw new ArgumentException(StringTable5.Lookup(-843772681));
		}
	}

	public bool TryCopyTo(ArraySlice2<T> destination)
	{
		int sourceCount = length;
		int destinationCount = destination.Count();
		// An empty source succeeds even when the destination is also empty.
		if (sourceCount == 0)
		{
			return true;
		}
		if ((uint)sourceCount > (uint)destinationCount)
		{
			return false;
		}
		for (int i = 0; i < Count(); i++)
		{
			destination[i] = this[i];
		}
		return true;
	}

	public void Reverse()
	{
		Array.Reverse(items, start, length);
	}

	public void Fill(T value)
	{
		for (int i = 0; i < length; i++)
		{
			items[start + i] = value;
		}
	}

	[IndexerName("hlul")]
	internal T this[int index]
	{
		get
		{
			// The uint cast turns a negative index into a huge value, so -1 becomes 4294967295 and
			// fails the same single check as an index of length or more.
			if ((uint)index >= (uint)length)
			{
				throw new ArgumentOutOfRangeException(StringTable5.Lookup(-843772745));
			}
			return items[index + start];
		}
		set
		{
			if ((uint)index >= (uint)length)
			{
				throw new ArgumentOutOfRangeException(StringTable5.Lookup(-843772740));
			}
			items[index + start] = value;
		}
	}

	internal int Count()
	{
		return length;
	}

	public T[] ToArray()
	{
		T[] array = new T[length];
		for (int i = 0; i < length; i++)
		{
			array[i] = items[start + i];
		}
		return array;
	}

	public override string ToString()
	{
		if (typeof(T) == typeof(char))
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < length; i++)
			{
				stringBuilder.Append(items[start + i]);
			}
			return stringBuilder.ToString();
		}
		// For types other than char, the message reports the length of the whole backing array,
		// not the slice length.
		return string.Format(StringTable5.Lookup(-843772789), typeof(T), items.Length);
	}
}
