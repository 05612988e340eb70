/*
 * Arithmetic on 256-bit field elements stored as eight 32-bit limbs, least significant first. The
 * wide operations use sixteen limbs. Each operation works on the raw limbs, then corrects with at
 * most one conditional subtraction of modulusLimbs, or of extendedModulusLimbs for wide values.
 * Multiply and square produce a 16-limb product that ReduceWide folds back into eight limbs,
 * passing its leftover carry to AddSmallAndReduce. Outputs are written into caller-supplied
 * arrays, so inputs are assumed already reduced below the modulus.
 */
using Org.BouncyCastle.Math;

internal sealed class BinaryFieldOps
{
	internal static readonly uint[] modulusLimbs = new uint[8]
	{
		uint.MaxValue, uint.MaxValue, 0u, uint.MaxValue, uint.MaxValue, uint.MaxValue, uint.MaxValue, 4294967294u
	};

	private static readonly uint[] extendedModulusLimbs = new uint[16]
	{
		1u, 0u, 4294967294u, 1u, 1u, 4294967294u, 0u, 2u, 4294967294u, 4294967293u,
		3u, 4294967294u, uint.MaxValue, uint.MaxValue, 0u, 4294967294u
	};

	public static void AddModulo(uint[] x, uint[] y, uint[] z)
	{
		// A carry out of the top limb, or a sum still at or above the modulus, is corrected by one
		// wrapping subtraction. The z[7] test skips the full comparison for most values, because
		// any value at or above the modulus has a top limb of at least 4294967294.
		if (ArrayUtil2.Add(x, y, z) != 0 || (z[7] >= 4294967294u && ArrayUtil2.Gte(z, modulusLimbs)))
		{
			AddPrimeComplement(z);
		}
	}

	public static void AddWithReduction(uint[] xx, uint[] yy, uint[] zz)
	{
		// This is the same one-step correction on 16-limb values against extendedModulusLimbs, so
		// both inputs must already be below it.
		if (BinaryArrayEncoder.Add(16, xx, yy, zz) != 0 || (zz[15] >= 4294967294u && BinaryArrayEncoder.Gte(16, zz, extendedModulusLimbs)))
		{
			BinaryArrayEncoder.SubFrom(16, extendedModulusLimbs, zz);
		}
	}

	public static void DoubleModulo(uint[] x, uint[] z)
	{
		if (BinaryArrayEncoder.Increment(8, x, z) != 0 || (z[7] >= 4294967294u && ArrayUtil2.Gte(z, modulusLimbs)))
		{
			AddPrimeComplement(z);
		}
	}

	/// <summary>
	/// Only one subtraction is done here, so the result is fully reduced only when x is below twice
	/// the modulus.
	/// </summary>
	public static uint[] FromBigInteger(BigInteger x)
	{
		uint[] array = BinaryArrayEncoder.FromBigInteger(256, x);
		if (array[7] >= 4294967294u && ArrayUtil2.Gte(array, modulusLimbs))
		{
			ArrayUtil2.SubFrom(modulusLimbs, array, 0);
		}
		return array;
	}

	public static void NegateModulo(uint[] x, uint[] z)
	{
		FieldSubtractor.Subtract(modulusLimbs, x, z);
	}

	public static void HalveModulo(uint[] x, uint[] z)
	{
		// For an even x, halving is a plain right shift. For an odd x, the modulus is added first,
		// and because its lowest limb is odd the sum is even. The carry from that addition is
		// shifted back in as the new top bit. For example, an x of 1 becomes (1 + modulus) / 2.
		if ((x[0] & 1u) == 0)
		{
			BinaryArrayEncoder.ShiftDownBit(8, x, 0u, z);
			return;
		}
		uint carry = ArrayUtil2.Add(x, modulusLimbs, z);
		BinaryArrayEncoder.ShiftDownBit(8, z, carry);
	}

	/// <summary>
	/// This returns the IsZero result as an int. Callers treat a nonzero value as meaning x is
	/// zero.
	/// </summary>
	public static int CountSetLimbs(uint[] x)
	{
		return (int)BinaryArrayEncoder.IsZero(8, x);
	}

	public static void MultiplyModulo(uint[] x, uint[] y, uint[] z)
	{
		uint[] tt = ArrayUtil2.CreateExt();
		ArrayUtil2.Mul(x, y, tt);
		ReduceWide(tt, z);
	}

	public static void SubtractModulo(uint[] x, uint[] y, uint[] zz)
	{
		// This accumulates the 16-limb product of x and y into zz through MulAddTo. It then
		// subtracts extendedModulusLimbs once if there was a carry or the total reached it.
		if (ArrayUtil2.MulAddTo(x, y, zz) != 0 || (zz[15] >= 4294967294u && BinaryArrayEncoder.Gte(16, zz, extendedModulusLimbs)))
		{
			BinaryArrayEncoder.SubFrom(16, extendedModulusLimbs, zz);
		}
	}

	public static void ConditionalNegate(uint[] x, uint[] z)
	{
		// A zero input maps to zero, because the modulus minus itself is zero, instead of to the
		// unreduced modulus.
		if (CountSetLimbs(x) != 0)
		{
			ArrayUtil2.Sub(modulusLimbs, modulusLimbs, z);
		}
		else
		{
			ArrayUtil2.Sub(modulusLimbs, x, z);
		}
	}

	public static void RandomElement(RandomSource3 random, uint[] z)
	{
		byte[] buffer = new byte[32];
		// Rejection sampling: 32 random bytes are read little-endian into eight limbs, and the
		// draw is retried until the value is below the modulus, so every residue is equally
		// likely.
		do
		{
			random.NextBytes(buffer);
			ByteConverter2.LittleEndianToUInt32(buffer, 0, z, 0, 8);
		}
		while (BinaryArrayEncoder.LessThan(8, z, modulusLimbs) == 0);
	}

	public static void RandomNonZeroElement(RandomSource3 random, uint[] z)
	{
		do
		{
			RandomElement(random, z);
		}
		while (CountSetLimbs(z) != 0);
	}

	/// <summary>
	/// Folds the upper eight limbs into the lower eight using fixed sums and differences of
	/// xx[8..15], shared through t0 to t4, ts and tt. A signed 64-bit accumulator cc carries
	/// between limbs, and the arithmetic shift lets negative terms borrow. The final carry, which
	/// can be more than 1, goes to AddSmallAndReduce.
	/// </summary>
	public static void ReduceWide(uint[] xx, uint[] z)
	{
		long xx08 = xx[8];
		long xx09 = xx[9];
		long xx10 = xx[10];
		long xx11 = xx[11];
		long xx12 = xx[12];
		long xx13 = xx[13];
		long xx14 = xx[14];
		long xx15 = xx[15];
		long t0 = xx08 + xx09;
		long t1 = xx10 + xx11;
		long t2 = xx12 + xx15;
		long t3 = xx13 + xx14;
		long t4 = t3 + (xx15 << 1);
		long ts = t0 + t3;
		long tt = t1 + t2 + ts;
		long cc = 0L;
		cc += xx[0] + tt + xx13 + xx14 + xx15;
		z[0] = (uint)cc;
		cc >>= 32;
		cc += xx[1] + tt - xx08 + xx14 + xx15;
		z[1] = (uint)cc;
		cc >>= 32;
		cc += xx[2] - ts;
		z[2] = (uint)cc;
		cc >>= 32;
		cc += xx[3] + tt - xx09 - xx10 + xx13;
		z[3] = (uint)cc;
		cc >>= 32;
		cc += xx[4] + tt - t1 - xx08 + xx14;
		z[4] = (uint)cc;
		cc >>= 32;
		cc += xx[5] + t4 + xx10;
		z[5] = (uint)cc;
		cc >>= 32;
		cc += xx[6] + xx11 + xx14 + xx15;
		z[6] = (uint)cc;
		cc >>= 32;
		cc += xx[7] + tt + t4 + xx12;
		z[7] = (uint)cc;
		cc >>= 32;
		AddSmallAndReduce((uint)cc, z);
	}

	/// <summary>
	/// Adds x times the constant that AddPrimeComplement adds once (+1 at limbs 0, 3 and 7, −1 at
	/// limb 2). Carry propagation through limbs 1 and 4 to 6 is skipped when there is nothing to
	/// carry. A final overflow or a value still at or above the modulus gets one more correction.
	/// </summary>
	public static void AddSmallAndReduce(uint x, uint[] z)
	{
		long cc = 0L;
		if (x != 0)
		{
			long xx = x;
			cc += z[0] + xx;
			z[0] = (uint)cc;
			cc >>= 32;
			if (cc != 0L)
			{
				cc += z[1];
				z[1] = (uint)cc;
				cc >>= 32;
			}
			cc += z[2] - xx;
			z[2] = (uint)cc;
			cc >>= 32;
			cc += z[3] + xx;
			z[3] = (uint)cc;
			cc >>= 32;
			if (cc != 0L)
			{
				cc += z[4];
				z[4] = (uint)cc;
				cc >>= 32;
				cc += z[5];
				z[5] = (uint)cc;
				cc >>= 32;
				cc += z[6];
				z[6] = (uint)cc;
				cc >>= 32;
			}
			cc += z[7] + xx;
			z[7] = (uint)cc;
			cc >>= 32;
		}
		if (cc != 0L || (z[7] >= 4294967294u && ArrayUtil2.Gte(z, modulusLimbs)))
		{
			AddPrimeComplement(z);
		}
	}

	public static void SquareModulo(uint[] x, uint[] z)
	{
		uint[] tt = ArrayUtil2.CreateExt();
		ArrayUtil2.Square(x, tt);
		ReduceWide(tt, z);
	}

	/// <summary>
	/// Squares n times in total, reusing one wide buffer. Any n of 1 or less still squares once.
	/// </summary>
	public static void SquareRepeated(uint[] x, int n, uint[] z)
	{
		uint[] tt = ArrayUtil2.CreateExt();
		ArrayUtil2.Square(x, tt);
		ReduceWide(tt, z);
		while (--n > 0)
		{
			ArrayUtil2.Square(z, tt);
			ReduceWide(tt, z);
		}
	}

	public static void MultiplyAndCorrect(uint[] x, uint[] y, uint[] z)
	{
		// Computes x − y, and on a borrow calls SubtractPrimeComplement, which adds the modulus
		// back modulo 2^256.
		if (ArrayUtil2.Sub(x, y, z) != 0)
		{
			SubtractPrimeComplement(z);
		}
	}

	public static void MultiplyWideReduced(uint[] xx, uint[] yy, uint[] zz)
	{
		if (BinaryArrayEncoder.Sub(16, xx, yy, zz) != 0)
		{
			BinaryArrayEncoder.AddTo(16, extendedModulusLimbs, zz);
		}
	}

	public static void DoubleShiftModulo(uint[] x, uint[] z)
	{
		if (BinaryArrayEncoder.ShiftUpBit(8, x, 0u, z) != 0 || (z[7] >= 4294967294u && ArrayUtil2.Gte(z, modulusLimbs)))
		{
			AddPrimeComplement(z);
		}
	}

	/// <summary>
	/// Adds 2^224 + 2^96 − 2^64 + 1, which equals 2^256 minus modulusLimbs. With the carry out of
	/// z[7] dropped, this subtracts the modulus from z.
	/// </summary>
	private static void AddPrimeComplement(uint[] z)
	{
		long cc = (long)z[0] + 1;
		z[0] = (uint)cc;
		cc >>= 32;
		if (cc != 0L)
		{
			cc += z[1];
			z[1] = (uint)cc;
			cc >>= 32;
		}
		cc += (long)z[2] - 1;
		z[2] = (uint)cc;
		cc >>= 32;
		cc += (long)z[3] + 1;
		z[3] = (uint)cc;
		cc >>= 32;
		if (cc != 0L)
		{
			cc += z[4];
			z[4] = (uint)cc;
			cc >>= 32;
			cc += z[5];
			z[5] = (uint)cc;
			cc >>= 32;
			cc += z[6];
			z[6] = (uint)cc;
			cc >>= 32;
		}
		cc += z[7] + 1;
		z[7] = (uint)cc;
	}

	private static void SubtractPrimeComplement(uint[] z)
	{
		long cc = (long)z[0] - 1;
		z[0] = (uint)cc;
		cc >>= 32;
		if (cc != 0L)
		{
			cc += z[1];
			z[1] = (uint)cc;
			cc >>= 32;
		}
		cc += (long)z[2] + 1;
		z[2] = (uint)cc;
		cc >>= 32;
		cc += (long)z[3] - 1;
		z[3] = (uint)cc;
		cc >>= 32;
		if (cc != 0L)
		{
			cc += z[4];
			z[4] = (uint)cc;
			cc >>= 32;
			cc += z[5];
			z[5] = (uint)cc;
			cc >>= 32;
			cc += z[6];
			z[6] = (uint)cc;
			cc >>= 32;
		}
		cc += z[7] - 1;
		z[7] = (uint)cc;
	}
}
