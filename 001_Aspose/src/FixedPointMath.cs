/// <summary>
/// Integer fixed-point helpers: signs are stripped and reapplied so rounding is symmetric, products
/// and quotients use 16 fraction bits, and the rounding helpers snap to multiples of 64.
/// </summary>
internal sealed class FixedPointMath
{
	public FixedPointMath()
	{
	}

	internal static int MultiplyFixed(int c, int e)
	{
		int num = 1;
		if (c < 0)
		{
			c = -c;
			num = -1;
		}
		if (e < 0)
		{
			e = -e;
			num = -num;
		}
		// Adds half a unit before the shift to round: 98304 (1.5) × 131072 (2.0) gives 196608
		// (3.0).
		int val = (int)((c * (long)e + 32768L) >> 16);
		if (num <= 0)
		{
			return -val;
		}
		return val;
	}

	internal static int DivideFixed(int c, int e)
	{
		int num = 1;
		if (c < 0)
		{
			c = -c;
			num = -1;
		}
		if (e < 0)
		{
			e = -e;
			num = -num;
		}
		uint num2;
		// Division by zero saturates to int.MaxValue, negated when the signs differ.
		if (e == 0)
		{
			num2 = int.MaxValue;
		}
		else
		{
			num2 = (uint)((((long)c << 16) + (e >> 1)) / e);
		}
		if (num >= 0)
		{
			return (int)num2;
		}
		return -(int)num2;
	}

	internal static int RoundDownTo64(int c)
	{
		return c & -64;
	}

	internal static int RoundToNearest64(int c)
	{
		// Rounds to the nearest multiple of 64: 95 becomes 64 and 96 becomes 128.
		return (c + 32) & -64;
	}

	internal static int RoundUpTo64(int c)
	{
		return (c + 63) & -64;
	}
}
