/*
 * Keeps running int totals addressed by 1-based byte indexes, each accessor subtracting 1 before
 * indexing. Totals are added or removed per Spacing2 record or per whole Tally, and Difference
 * builds a new Tally of slot-by-slot differences.
 */
using System;

internal partial class Tally : IDisposable
{
    private int[] counts;
    private Tally(int[] values)
	{
		counts = values;
	}
    internal virtual int Get(byte index)
	{
		return counts[index - 1];
	}
    internal virtual void Set(byte index, int value)
	{
		counts[index - 1] = value;
	}
    internal void Add(byte index, int amount)
	{
		counts[index - 1] += amount;
	}
    internal void Subtract(byte index, int amount)
	{
		counts[index - 1] -= amount;
	}
    internal void Accumulate(Spacing2 record)
	{
		this.Add(1, record.Base);
		// The slot is 2 plus the primary kind, so kind 0 lands in slot 2 and kind 3 in slot 5,
		// between the base in slot 1 and the extra amount in slot 6.
		this.Add((byte) (2 + (int) record.Primary.Kind), record.Primary.Amount);
		this.Add(6, record.Extra.Amount);
	}
    internal void Accumulate(Tally other)
	{
		for (byte b = 1; b <= 6; b++)
		{
			this.Add(b, other.Get(b));
		}
	}
    internal void Deduct(Tally other)
	{
		for (byte b = 1; b <= 6; b++)
		{
			this.Subtract(b, other.Get(b));
		}
	}
    internal void SubtractRecord(Spacing2 record)
	{
		// Indexes the array directly, so counts[0], counts[1 + kind] and counts[5] are the same
		// slots 1, 2 + kind and 6 that Accumulate adds to.
		counts[0] -= record.Base;
		this.counts[1 + (int) record.Primary.Kind] -= record.Primary.Amount;
		counts[5] -= record.Extra.Amount;
	}
    internal Tally Clone()
	{
		return new Tally((int[]) counts.Clone());
	}
    public void Dispose()
	{
		counts = null;
	}
    internal static Tally Difference(Tally left, Tally right)
	{
		Tally result = new Tally(left.counts.Length);
		for (byte c = 1; c <= left.counts.Length; c++)
		{
			result.Set(c, left.Get(c) - right.Get(c));
		}
		return result;
	}
}
