/*
 * Produces int, bounded int, double and byte results from a RandomSource3. Each number reads four
 * bytes into one shared buffer.
 */
using System;

internal sealed class RandomSource2
{
	private RandomSource3 source = new RandomSource3();

	private byte[] buffer = new byte[4];

	public RandomSource2()
	{
	}

	public RandomSource2(int seed)
		: this()
	{
	}

	public int Next()
	{
		// Masking off the sign bit keeps results between 0 and int.MaxValue.
		return (int)NextUInt32() & int.MaxValue;
	}

	public int Next(int maxValue)
	{
		if (maxValue < 0)
		{
			throw new ArgumentOutOfRangeException(StringTable.xjd(-301236953));
		}
		return Next(0, maxValue);
	}

	public int Next(int minValue, int maxValue)
	{
		if (minValue > maxValue)
		{
			throw new ArgumentOutOfRangeException(StringTable.xjd(-301236964));
		}
		if (minValue == maxValue)
		{
			return minValue;
		}
		// Draws at or above 2^32 minus (2^32 mod range) are retried, so the final modulo is
		// unbiased. Example: for range 10, 2^32 mod 10 is 6, so values from 4294967290 upward are
		// redrawn.
		long num = (long)maxValue - minValue;
		uint num2;
		while (true)
		{
			num2 = NextUInt32();
			long num3 = 4294967296L;
			long num4 = num3 % num;
			if ((long)num2 < num3 - num4)
			{
				break;
			}
		}
		return (int)(minValue + (long)num2 % num);
	}

	public double NextDouble()
	{
		// Dividing by 2^32 keeps the result in [0, 1).
		return (double)NextUInt32() / 4294967296.0;
	}

	public void NextBytes(byte[] bytes)
	{
		if (bytes == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301236983));
		}
		source.NextBytes(bytes);
	}

	private uint NextUInt32()
	{
		source.NextBytes(buffer);
		return BitConverter.ToUInt32(buffer, 0);
	}
}
