/*
 * Branch-free integer helpers that split each of 256 values into high and low parts, and that
 * compute and apply one-bit hints for the two gamma2 values the code accepts; any other gamma2
 * throws.
 */
using System;

internal static class ModArithmetic3
{
	/// <summary>
	/// Rounds each value to a multiple of 8192. The value is replaced by high = (v + 4095) &gt;&gt;
	/// 13, and low gets v minus that multiple, in (-4096, 4096]. For example, v = 4097 gives high 1
	/// and low -4095.
	/// </summary>
	internal static void SplitHighBits(int[] values, int[] low)
	{
		for (int i = 0; i < 256; i++)
		{
			int value = values[i];
            
            int rounded = value + 4095;
			int remainder = value - (rounded & -8192);
			values[i] = rounded >> 13;
			low[i] = remainder;
		}
	}

	internal static void DecomposeRange(int[] low, int[] values, int gamma2)
	{
		switch (gamma2)
		{
		// Example: v = 523776 gives 523903 >> 7 = 4092, then (4092 * 1025 + 2097152) >> 22 = 1,
		// and remainder 0.
		case 261888:
			for (int k = 0; k < 256; k++)
			{
				int value = values[k];
                
                int high = value + 127 >> 7;
				high = high * 1025 + 2097152 >> 22;
				
                high &= 15;

				int remainder = value - high * 2 * gamma2;
				// When remainder exceeds 4190208 the mask is all ones and 8380417 is subtracted,
				// which makes the remainder negative.
				remainder -= 4190208 - remainder >> 31 & 8380417;
				low[k] = remainder;
				values[k] = high;
			}
			break;
		case 95232:
			for (int l = 0; l < 256; l++)
			{
				int value = values[l];
				int high = value + 127 >> 7;
				high = high * 11275 + 8388608 >> 24;
				// Any high above 43 is XORed with itself to 0.
				high ^= 43 - high >> 31 & high;
				int remainder = value - high * 2 * gamma2;
				remainder -= 4190208 - remainder >> 31 & 8380417;
				low[l] = remainder;
				values[l] = high;
			}
			break;
		default:
			throw new ArgumentException(StringTable.xjd(-301858055));
		}
	}

	/// <summary>
	/// Returns 1 exactly when gamma2 &lt; low &lt;= 8380417 - gamma2, except when low is at that
	/// upper bound and high is 0. Here (x | -x) has its sign bit set only for a nonzero x, which
	/// avoids branches.
	/// </summary>
	internal static int ComputeHintBit(int low, int high, CryptoParameterSet parameters)
	{
		int gamma2 = parameters.aqbu();
		int bound = 8380417 - gamma2 - low;
		int combined = bound | high;
        return (gamma2 - low & ~bound & (combined | -combined)) >> 31 & 1;
    }

	internal static int UseHintValue(int value, int hint, int gamma2)
	{
		switch (gamma2)
		{
		case 261888:
			{
				int high = value + 127 >> 7;
				high = high * 1025 + 2097152 >> 22;
				high &= 15;
				// Recomputes high as DecomposeRange does. With a hint, it steps one place up for a
				// positive remainder and down otherwise, wrapping within 0..15 here and 0..43
				// below.
				if (hint == 0)
				{
					return high;
				}
				int remainder = value - high * 2 * gamma2;
				remainder -= 4190208 - remainder >> 31 & 8380417;
				if (remainder > 0)
				{
					return high + 1 & 15;
				}
				return high - 1 & 15;
			}
		case 95232:
			{
				int high = value + 127 >> 7;
				high = high * 11275 + 8388608 >> 24;
				high ^= 43 - high >> 31 & high;
				if (hint == 0)
				{
					return high;
				}
				int remainder = value - high * 2 * gamma2;
				remainder -= 4190208 - remainder >> 31 & 8380417;
				if (remainder > 0)
				{
					if (high != 43)
					{
						return high + 1;
					}
					return 0;
				}
				if (high != 0)
				{
					return high - 1;
				}
				return 43;
			}
		default:
			throw new ArgumentException(StringTable.xjd(-301858055));
		}
	}
}
