/*
 * Wraps a caller-supplied float array by reference, not by copy. It exposes indexed reads and
 * writes, the length as int and as long, in-place resizing, and a Release override that drops the
 * array before the base release runs.
 */
using System;

internal sealed class FloatBuffer : FloatBufferBase, IFloatIndexer, INumericSource2
{
	private float[] data;

	public FloatBuffer(float[] arr)
	{
		if (arr == null)
		{
			throw new ArgumentNullException(StringTable3.fnyf(-1479544670));
		}
		data = arr;
	}

	internal float[] GetData()
	{
		return data;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetLength()
	{
		return data.Length;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public long GetInt64Value()
	{
		return data.Length;
	}

	public float this[int index]
	{
		get
		{
			return data[index];
		}
		set
		{
			data[index] = value;
		}
	}

	public float this[long index]
	{
		get
		{
			return data[index];
		}
	}

	/// <summary>
	/// Array.Resize swaps in a new array, so after a size change an array obtained earlier from
	/// GetData, or the caller's original array, no longer sees writes.
	/// </summary>
	public void Resize(int size)
	{
		if (size != data.Length)
		{
			Array.Resize(ref data, size);
		}
	}

	protected override void Release()
	{
		data = null;
		base.Release();
	}
}
