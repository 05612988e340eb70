/*
 * Produces random values from a 55-entry lagged subtractive generator stored in seeds. nextIndex
 * and laggedIndex advance together, and each wraps back to 0 at 55.
 */
using System;

internal sealed class SubtractiveRandom
{
	private readonly int scale;

	private readonly int[] seeds;

	private int nextIndex;

	private int laggedIndex;

	public int NextBits(int bits)
	{
		int num;
		if (bits + 8 > 31)
		{
			throw new ArgumentException(StringTable3.fnyf(-1479543673));
		}
		int num2 = seeds[nextIndex] - seeds[laggedIndex];
		if (num2 < 0)
		{
			// In the default unchecked context, adding int.MinValue to a negative difference wraps
			// it into the range 0 to int.MaxValue.
			num2 += int.MinValue;
		}
		seeds[nextIndex] = num2;
		num = nextIndex + 1;
		nextIndex = num;
		if (num == 55)
		{
			nextIndex = 0;
		}
		num = laggedIndex + 1;
		laggedIndex = num;
		if (num == 55)
		{
			laggedIndex = 0;
		}
		// The top bits of the 31-bit value become a signed number, which is scaled by scale/256
		// and then shifted up by 2^(bits-1).
		num2 = num2 << 1 >> 32 - bits;
		num2 = num2 * scale >> 8;
		return num2 + (1 << bits - 1);
	}
}
