using System;

#region Class NumberMath

internal static partial class NumberMath
{
	public static bool IsEven(long value)
	{
		// Checks the low bit, which also holds for negatives in two's complement: -3 & 1 is 1, so
		// -3 is odd.
		var bit = value & 1;
		var ret = 0 == bit; return ret;
	}

	internal static Fraction ToFraction(double d)
	{
		long sign = 1; if (d < 0) { sign = -1; d = -d; }

		// Out-of-range magnitudes clamp, and here the sign goes into the denominator.
		if (d >= Int64.MaxValue)
			return new Fraction(Int64.MaxValue, sign);

		// Caps the denominator at 4096. Smaller values widen the cap so they don't round to zero.
		long md = 4096;

		if (d * md < 1)
		{
			if (d * Int32.MaxValue > 1)
				// 2147483647L or Int32.MaxValue or 0x7fffffff
				md = 0x7fffffff;
			else if (d * Int64.MaxValue > 1)
				// 9223372036854775807L or Int64.MaxValue or 0x7fffffffffffffff 
				md = 0x7fffffffffffffff;
			else
				return new Fraction(sign, Int64.MaxValue);
		}

		var p = new long[3] { 0, 1, 0 };
		var q = new long[3] { 1, 0, 0 };

		long ai;
		long x = 1;
		// Doubling until d is whole (or x reaches 2^62) gives d ~ n/x with x a power of two. For
		// example, 0.75 becomes 3/4.
		while (d != Math.Floor(d) && x < (1L << 62))
		{
			d *= 2;
			x <<= 1;
		}

		long n = (long)d;

		// limit the iterations, so that it is impossible to enter an infinite cycle
		const int IterMax = 64;

		int i;
		long aux;
		// Builds continued-fraction convergents. For 3/4 the terms are 0, 1, 3, giving 3/4.
		for (i = 0; i < IterMax; i++) {

			ai = (x != 0) ? (n / x) : 0;

			if ((i != 0) && (ai == 0))
				break;

			aux = n;
			n = x;
			x = aux % x;
			aux = ai;

			// If the next denominator would reach the cap, a clipped term is used and the loop
			// ends. That term is dropped when it is under half of ai.
			if ((q[1] * ai) + q[0] >= md)
			{
				aux = (md - q[0]) / q[1];

				if (aux * 2 < ai && q[1] < md)
				{
					break;
				}

				i = IterMax + 1;
			}

			p[2] = (aux * p[1]) + p[0];
			p[0] = p[1]; p[1] = p[2];

			q[2] = (aux * q[1]) + q[0];
			q[0] = q[1]; q[1] = q[2];
		}

		return new Fraction((sign * p[1]), q[1]);
	}

	internal partial struct Fraction
	{
		private long _Numerator;
		private long _Denominator;

		internal Fraction(long numerator, long denominator)
			: this()
		{
			dst(numerator);
			dsu(denominator);
		}
	}
}

#endregion // Class NumberMath
