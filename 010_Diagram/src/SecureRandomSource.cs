/*
 * Random-number source backed by BouncyCastle's SecureRandom that offers integer, ranged-integer,
 * double and byte output; every numeric method draws four bytes through NextUInt32.
 */
using System;

internal sealed class SecureRandomSource
{
	private Org.BouncyCastle.Security.SecureRandom random = new Org.BouncyCastle.Security.SecureRandom();

	private byte[] buffer = new byte[4];

	public SecureRandomSource()
	{
	}

	public SecureRandomSource(int seed) : this()
	{
	}

	public int NextInt()
	{
		// Clearing the sign bit keeps the result between 0 and int.MaxValue.
		return (int)NextUInt32() & int.MaxValue;
	}

	public int NextInt(int maxValue)
	{
		if (maxValue < 0)
		{
			throw new ArgumentOutOfRangeException(StringTable.GetString2(-231307245));
		}
		return NextIntInRange(0, maxValue);
	}

	public int NextIntInRange(int minValue, int maxValue)
	{
		if (minValue > maxValue)
		{
			throw new ArgumentOutOfRangeException(StringTable.GetString2(-231307034));
		}
		if (minValue == maxValue)
		{
			return minValue;
		}
		// Rejection sampling: samples in the last partial block of 2^32 are drawn again, so each
		// value in [minValue, maxValue) is equally likely. For example, a range of 10 gives a
		// remainder of 6, so samples of 4294967290 or more are redrawn.
		long range = (long)maxValue - minValue;
		uint sample;
		long total, remainder;
		do
		{
			sample = NextUInt32();
			total = 4294967296L;
			remainder = total % range;
		}
		while (sample >= total - remainder);
		return (int)(minValue + sample % range);
	}

	public double NextDouble()
	{
		// Dividing by 2^32 gives a value in [0, 1) that never reaches 1.
		return NextUInt32() / 4.294967296E+09;
	}

	public void NextBytes2(byte[] bytes)
	{
		if (bytes == null)
		{
			throw new ArgumentNullException(StringTable.GetString2(-231307015));
		}
		random.NextBytes(bytes);
	}

	private uint NextUInt32()
	{
		random.NextBytes(buffer);
		uint value = BitConverter.ToUInt32(buffer, 0);
		return value;
	}
}
