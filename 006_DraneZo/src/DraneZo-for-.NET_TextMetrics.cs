/*
 * Holds int metrics addressed by 1-based byte indices, so index 1 maps to slot 0. Values change
 * one at a time, by a TextPlacement, or element-wise from another instance over indices 1 to 6.
 * After Dispose drops the array, any access throws.
 */
using System;

internal partial class TextMetrics : IDisposable
{
	private int[] values;

	private TextMetrics(int[] values)
	{
		this.values = values;
	}

	internal virtual int Get(byte index)
	{
		return values[index - 1];
	}

	internal virtual void Set(byte index, int value)
	{
		values[index - 1] = value;
	}

	internal void Add(byte index, int value)
	{
		values[index - 1] += value;
	}

	internal void Subtract(byte index, int value)
	{
		values[index - 1] -= value;
	}

	internal void SetFromRequest(TextPlacement placement)
	{
		Add(1, placement.offset);
		// The horizontal value goes to index 2 plus its kind, so a kind of value 1 targets index
		// 3; the vertical value always goes to index 6.
		Add((byte)(2 + (int)placement.horizontal.Kind), placement.horizontal.Value);
		Add(6, placement.vertical.Value);
	}

	internal void AddVector(TextMetrics other)
	{
		// Only the first six slots are combined, so both instances need at least six values.
		for (byte b = 1; b <= 6; b = (byte)(b + 1))
		{
			values[b - 1] += other.Get(b);
		}
	}

	internal void SubtractVector(TextMetrics other)
	{
		for (byte b = 1; b <= 6; b = (byte)(b + 1))
		{
			values[b - 1] -= other.Get(b);
		}
	}

	internal void SubtractRequest(TextPlacement placement)
	{
		// Undoes SetFromRequest through zero-based slots: slot 1 + kind is the same place as index
		// 2 + kind.
		values[0] -= placement.offset;
		values[1 + (int)placement.horizontal.Kind] -= placement.horizontal.Value;
		values[5] -= placement.vertical.Value;
	}

	internal TextMetrics Clone()
	{
		return new TextMetrics((int[])values.Clone());
	}

	public void Dispose()
	{
		values = null;
	}

	internal static TextMetrics Difference(TextMetrics first, TextMetrics second)
	{
		// The result has the length of first, so second must be at least as long.
		TextMetrics result = new TextMetrics(first.values.Length);
		for (byte b = 1; b <= first.values.Length; b = (byte)(b + 1))
		{
			result.Set(b, first.Get(b) - second.Get(b));
		}
		return result;
	}
}
