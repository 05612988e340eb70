/*
 * Presents a caller's object array as a fixed-length list without copying it: Count is the array
 * length, the indexer reads and writes the array, and BackingArray returns that same array, so
 * changes made either way are shared.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class ObjectArrayList : ObjectListBase2
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly object[] items;

	internal ObjectArrayList(object[] values)
	{
		items = values;
	}

	[SpecialName]
	internal override object BackingArray()
	{
		return items;
	}

	[SpecialName]
	public override int Count()
	{
		return items.Length;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public override object this[int index]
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

	public override IEnumerator GetEnumerator()
	{
		return ArrayUtil.GetObjectEnumerator(items);
	}

	public override void CopyTo(int index, Array array, int arrayIndex, int count)
	{
		Array.Copy(items, index, array, arrayIndex, count);
	}
}
