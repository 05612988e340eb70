/*
 * Wraps the caller's short array without copying it, so writes through the indexer show up in the
 * source array. Offers int and long indexing, length queries and resizing. Disposing drops the
 * array.
 */
using System;
using System.Linq;

internal sealed class ValueArray : DisposableBase, IShortSequence, IIndexedCollection2
{
	private short[] values;

	public ValueArray(short[] source)
	{
		if (source == null)
		{
			throw new System.ArgumentNullException(StringTable5.Lookup(-844908980));
		}
		values = source;
	}

	internal short[] GetValues()
	{
		return values;
	}

	public short this[int index]
	{
		get
		{
			return values[index];
		}
		set
		{
			values[index] = value;
		}
	}

	public int Length()
	{
		return values.Length;
	}

	public long LongLength()
	{
		return (long)values.Length;
	}

	public short this[long index]
	{
		get
		{
			return values[index];
		}
	}

	public void ResizeValues(int size)
	{
		if (size == values.Length)
		{
			return;
		}
		// Array.Resize allocates a new array, so afterwards this wrapper no longer shares storage
		// with the source. Shrinking drops trailing values, and growing pads with zeros.
		System.Array.Resize<short>(ref values, size);
	}

	protected override void DisposeManaged()
	{
		values = null;
		base.DisposeManaged();
	}
}
