/// <summary>
/// Implements arithmetic modulo the five-word value in Prime on 160-bit numbers stored as uint
/// arrays with the least significant word first. Sums, differences and halving adjust their results
/// against Prime, while Multiply and Square build a ten-word product that ReduceWide folds back to
/// five words and ReduceCarry finishes. Each method writes into a caller-supplied output array and
/// keeps no state besides three read-only tables, so inputs must be five words and wide values ten.
/// </summary>
internal sealed class NatMath
{
	/// <summary>
	/// Lowest word first; Add, Reduce, FromBigInteger and Random all test results against it.
	/// </summary>
	internal static readonly uint[] Prime = new uint[5] { 2147483647u, uint.MaxValue, uint.MaxValue, uint.MaxValue, uint.MaxValue };

	private static readonly uint[] PrimeSquaredExt = new uint[10] { 1u, 1073741825u, 0u, 0u, 0u, 4294967294u, 4294967294u, uint.MaxValue, uint.MaxValue, uint.MaxValue };

	private static readonly uint[] PrimeSquaredExtInverse = new uint[7] { uint.MaxValue, 3221225470u, uint.MaxValue, uint.MaxValue, uint.MaxValue, 1u, 1u };

	public NatMath()
	{
	}

	public static void Add(uint[] x, uint[] y, uint[] z)
	{
		// The && means bnpi against Prime is evaluated only when z[4] is all ones; either
		// condition applies the same correction with 2147483649u.
		if (NatHelper.bnpf(x, y, z) != 0 || (z[4] == uint.MaxValue && NatHelper.bnpi(z, Prime)))
		{
			BinaryArrayEncoder.avrn(5, 2147483649u, z);
		}
	}

	public static void Subtract(uint[] x, uint[] y, uint[] z)
	{
		if (BinaryArrayEncoder.avrm(10, x, y, z) != 0 || (z[9] == uint.MaxValue && BinaryArrayEncoder.avrv(10, z, PrimeSquaredExt)))
		{
			if (BinaryArrayEncoder.avrm(PrimeSquaredExtInverse.Length, PrimeSquaredExtInverse, z) != 0)
			{
				BinaryArrayEncoder.avrq(10, z, PrimeSquaredExtInverse.Length);
			}
		}
	}

	public static void AddSmall(uint[] x, uint[] z)
	{
		if (BinaryArrayEncoder.avrp(5, x, z) != 0 || (z[4] == uint.MaxValue && NatHelper.bnpi(z, Prime)))
		{
			BinaryArrayEncoder.avrn(5, 2147483649u, z);
		}
	}

	public static uint[] FromBigInteger(Org.BouncyCastle.Math.BigInteger value)
	{
		uint[] array = BinaryArrayEncoder.avrm(160, value);
		if (array[4] == uint.MaxValue && NatHelper.bnpi(array, Prime))
		{
			NatHelper.bnpk(Prime, array);
		}
		return array;
	}

	public static void Half(uint[] x, uint[] z)
	{
		// An even x goes straight to avrm; an odd x is first combined with Prime, whose lowest
		// word is odd, and the carry word from bnpf is passed to avrn with z.
		if ((x[0] & 1) == 0)
		{
			BinaryArrayEncoder.avrm(5, x, 0u, z);
			return;
		}
		uint carry = NatHelper.bnpf(x, Prime, z);
		BinaryArrayEncoder.avrn(5, z, carry);
	}

	public static void Negate(uint[] x, uint[] z)
	{
		FieldSubtractor.amqj(Prime, x, z);
	}

	public static int GetSign(uint[] x)
	{
		return (int)BinaryArrayEncoder.avrq(5, x);
	}

	public static void Multiply(uint[] x, uint[] y, uint[] z)
	{
		uint[] product = NatHelper.bnpg();
		NatHelper.bnph(x, y, product);
		ReduceWide(product, z);
	}

	public static void MultiplyChecked(uint[] x, uint[] y, uint[] z)
	{
		if (NatHelper.bnpj(x, y, z) != 0 || (z[9] == uint.MaxValue && BinaryArrayEncoder.avrv(10, z, PrimeSquaredExt)))
		{
			if (BinaryArrayEncoder.avrm(PrimeSquaredExtInverse.Length, PrimeSquaredExtInverse, z) != 0)
			{
				BinaryArrayEncoder.avrq(10, z, PrimeSquaredExtInverse.Length);
			}
		}
	}

	public static void NegateIfOdd(uint[] x, uint[] z)
	{
		if (GetSign(x) != 0)
		{
			NatHelper.bnpi(Prime, Prime, z);
			return;
		}
		NatHelper.bnpi(Prime, x, z);
	}

	public static void Random(RandomSource3 random, uint[] z)
	{
		byte[] array = new byte[20];
		// Each round draws 20 fresh bytes into five words and repeats until avrs(5, z, Prime)
		// returns nonzero.
		do
		{
			random.NextBytes(array);
			ByteConverter2.bujl(array, 0, z, 0, 5);
		}
		while (BinaryArrayEncoder.avrs(5, z, Prime) == 0);
	}

	public static void RandomNonZero(RandomSource3 random, uint[] z)
	{
		do
		{
			Random(random, z);
		}
		while (GetSign(z) != 0);
	}

	public static void ReduceWide(uint[] xx, uint[] z)
	{
		// Each high word xx[i+5] is added to xx[i] both as is and shifted left 31, a factor of
		// 2^31 + 1; those three terms plus the running carry stay below 2^64, so the ulong never
		// overflows. Example: xx[5] = 1 with all else 0 gives z[0] = 2147483649 and no carry.
		ulong xx5 = xx[5];
		ulong xx6 = xx[6];
		ulong xx7 = xx[7];
		ulong xx8 = xx[8];
		ulong xx9 = xx[9];
		ulong num = 0uL;
		num += xx[0] + xx5 + (xx5 << 31);
		z[0] = (uint)num;
		num >>= 32;
		num += xx[1] + xx6 + (xx6 << 31);
		z[1] = (uint)num;
		num >>= 32;
		num += xx[2] + xx7 + (xx7 << 31);
		z[2] = (uint)num;
		num >>= 32;
		num += xx[3] + xx8 + (xx8 << 31);
		z[3] = (uint)num;
		num >>= 32;
		num += xx[4] + xx9 + (xx9 << 31);
		z[4] = (uint)num;
		num >>= 32;
		// The carry left after z[4] fits in a uint and is folded in by ReduceCarry.
		ReduceCarry((uint)num, z);
	}

	public static void ReduceCarry(uint x, uint[] z)
	{
		// A zero carry skips bnpg; otherwise the same top-word test as Add decides whether the
		// 2147483649u correction is applied.
		if ((x != 0 && NatHelper.bnpg(2147483649u, x, z, 0) != 0) || (z[4] == uint.MaxValue && NatHelper.bnpi(z, Prime)))
		{
			BinaryArrayEncoder.avrn(5, 2147483649u, z);
		}
	}

	public static void Square(uint[] x, uint[] z)
	{
		uint[] product = NatHelper.bnpg();
		NatHelper.bnpj(x, product);
		ReduceWide(product, z);
	}

	public static void SquareRepeated(uint[] x, int n, uint[] z)
	{
		uint[] array = NatHelper.bnpg();
		NatHelper.bnpj(x, array);
		ReduceWide(array, z);
		// The first squaring runs before the loop, so n of 0 or 1 still squares once, and n = 3
		// squares three times, reusing one scratch array.
		while (--n > 0)
		{
			NatHelper.bnpj(z, array);
			ReduceWide(array, z);
		}
	}

	public static void SubtractRaw(uint[] x, uint[] y, uint[] z)
	{
		if (NatHelper.bnpi(x, y, z) != 0)
		{
			BinaryArrayEncoder.avrp(5, 2147483649u, z);
		}
	}

	public static void ConditionalReduce(uint[] xx, uint[] yy, uint[] zz)
	{
		if (BinaryArrayEncoder.avrs(10, xx, yy, zz) != 0 && BinaryArrayEncoder.avry(PrimeSquaredExtInverse.Length, PrimeSquaredExtInverse, zz) != 0)
		{
			BinaryArrayEncoder.avrm(10, zz, PrimeSquaredExtInverse.Length);
		}
	}

	public static void Reduce(uint[] x, uint[] z)
	{
		if (BinaryArrayEncoder.avrn(5, x, 0u, z) != 0 || (z[4] == uint.MaxValue && NatHelper.bnpi(z, Prime)))
		{
			BinaryArrayEncoder.avrn(5, 2147483649u, z);
		}
	}
}
