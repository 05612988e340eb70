/*
 * Integer rounding helpers modulo 8380417. They split a coefficient into high and low parts by
 * 2^13 and decompose it against one of two accepted step values; any other step throws
 * ArgumentException. They also compute or apply a one-bit hint that moves the high part up or down
 * with wraparound.
 */
using System;

internal sealed class CoefficientRounding
{
	public CoefficientRounding()
	{
	}

	public static int[] SplitCoefficient(int c)
	{
		int[] array = new int[2];
		// c = 10000 gives (10000 + 4095) >> 13 = 1, and a low part of 10000 - 8192 = 1808.
		array[0] = c + 4096 - 1 >> 13;
		array[1] = c - (array[0] << 13);
		return array;
	}

	public static int[] DecomposeCoefficient(int c, int e)
	{
		int num = c + 127 >> 7;
		if (e == 261888)
		{
			num = (num * 1025 + 2097152 >> 22) & 0xF;
		}
		else
		{
			if (e != 95232)
			{
				throw new System.ArgumentException(StringTable.GetString(-301858055));
			}
			num = num * 11275 + 8388608 >> 24;
			// When num exceeds 43, the mask is all ones and the XOR clears num to 0.
			num ^= (43 - num >> 31) & num;
		}
		int num2 = c - num * 2 * e;
		num2 -= (4190208 - num2 >> 31) & 8380417;
		return new int[2]
		{
			num2,
			num
		};
	}

	public static int ComputeHint(int c, int e, BlockLayout g)
	{
		int num = g.GetGamma2();
		int num2 = 8380417;
		if (c > num && c <= num2 - num)
		{
			if (c == num2 - num && e == 0)
			{
				return 0;
			}
			return 1;
		}
		return 0;
	}

	public static int UseHint(int c, int e, int g)
	{
		int[] array = DecomposeCoefficient(c, g);
		int num = array[0];
		int num2 = array[1];
		if (e == 0)
		{
			return num2;
		}
		if (g == 261888)
		{
			if (num > 0)
			{
				return num2 + 1 & 0xF;
			}
			return num2 - 1 & 0xF;
		}
		if (g != 95232)
		{
			throw new System.ArgumentException(StringTable.GetString(-301858055));
		}
		if (num > 0)
		{
			if (num2 != 43)
			{
				return num2 + 1;
			}
			return 0;
		}
		if (num2 != 0)
		{
			return num2 - 1;
		}
		return 43;
	}
}
