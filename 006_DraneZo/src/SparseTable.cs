/*
 * Holds two growable ushort arrays, values and entries, which both start empty.
 */
using System;

internal sealed class SparseTable
{
	private ushort maxIndex;

	private ushort[] values = new ushort[0];

	private ushort[] entries = new ushort[0];

	public SparseTable()
	{
	}

	public ushort[] GetValues()
	{
		return this.values;
	}

	public void SetValues(ushort[] value)
	{
		this.values = value;
	}

	public ushort[] GetEntries()
	{
		return this.entries;
	}

	public void SetEntries(ushort[] value)
	{
		this.entries = value;
	}

	/// <summary>
	/// Values grows to exactly size when it holds fewer, keeping old items and zero-filling the
	/// rest. For example, length 4 with size 5 becomes 5, while size 4 returns at once.
	/// </summary>
	public void EnsureValuesCapacity(int size)
	{
		if (this.values.Length > size - 1)
		{
			return;
		}
		Array.Resize<ushort>(ref this.values, size);
	}

	/// <summary>
	/// Writing past the end grows entries to index + 1, leaving any gap zero.
	/// </summary>
	public void SetEntry(ushort index, ushort value)
	{
		if (index >= this.entries.Length)
		{
			this.GrowEntries(index);
		}
		this.entries[(int)index] = value;
	}

	/// <summary>
	/// Array.Resize truncates, so calling this directly with a smaller index shrinks entries.
	/// </summary>
	public void GrowEntries(ushort index)
	{
		Array.Resize<ushort>(ref this.entries, (int)index + 1);
		this.maxIndex = (ushort)(index + 1);
	}
}
