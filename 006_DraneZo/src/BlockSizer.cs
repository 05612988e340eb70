/*
 * Sizes and pads blocks for a modular exponentiation keyed by a RulePair. Initialize must run
 * first: it reads the bit length of the pair's first value and derives the min and max byte sizes.
 * ApplyTransform raises a block to the second value modulo the first.
 */
using System;

internal sealed class BlockSizer
{
	private RulePair key;

	private int bitLength;

	private int minSize;

	private int maxSize;

	public void Initialize(bool a, RulePair b)
	{
		this.key = b;
		this.bitLength = this.key.First().GetBitLength();
		// With a true, min is one byte under max: 2048 bits gives 2047/8=255 and 2055/8=256; false
		// swaps them.
		this.SetMinSize(BlockSizer.ComputeMinSize(this.bitLength, a));
		this.SetMaxSize(BlockSizer.ComputeMaxSize(this.bitLength, a));
	}

	public int GetMinSize()
	{
		return this.minSize;
	}

	private void SetMinSize(int a)
	{
		this.minSize = a;
	}

	public int GetMaxSize()
	{
		return this.maxSize;
	}

	private void SetMaxSize(int a)
	{
		this.maxSize = a;
	}

	private static int ComputeMinSize(int a, bool b)
	{
		if (b)
		{
			return (a - 1) / 8;
		}
		else
		{
			return (a + 7) / 8;
		}
	}

	private static int ComputeMaxSize(int a, bool b)
	{
		if (b)
		{
			return (a + 7) / 8;
		}
		else
		{
			return (a - 1) / 8;
		}
	}

	public ByteBlock CreateBlock(byte[] a, int b, int c)
	{
		return new ByteBlock(1, a, b, c);
	}

	public int WritePadded(ByteBlock a, byte[] b, int c)
	{
		int gap = this.GetMaxSize() - a.GetByteLength();

		global::System.Array.Clear(b, c, gap);
		c += gap;
		a.CopyTo(b, c);
		return this.GetMaxSize();
	}

	public ByteBlock ApplyTransform(ByteBlock a)
	{
		return a.ModPow(this.key.Second(), this.key.First());
	}
}
