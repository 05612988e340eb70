/*
 * Fixed-width arithmetic on 256-bit values held as eight uint words, least significant first, kept
 * against the modulus P, with double-width intermediates in sixteen words checked against PExt.
 * Each operation calls a word-array helper. A correction with PInv33, or PExtInv for wide values,
 * follows when that helper reports a carry, or when the top word is all ones and bake(z, P) holds.
 * Multiply and the square methods form a sixteen-word product in scratch space and hand it to
 * Reduce, which brings it back to eight words. Random and RandomNonZero draw 32 bytes per attempt
 * and retry until their checks pass.
 */
using Org.BouncyCastle.Math;

internal sealed class FieldOps
{
	internal static readonly uint[] P = new uint[]
	{
		0xFFFFFC2F, 0xFFFFFFFE, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF
	};

	private static readonly uint[] PExt = new uint[]
	{
		0x000E90A1, 0x000007A2, 0x00000001, 0x00000000, 0x00000000, 0x00000000, 0x00000000, 0x00000000,
		0xFFFFF85E, 0xFFFFFFFD, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF
	};

	private static readonly uint[] PExtInv = new uint[]
	{
		0xFFF16F5F, 0xFFFFF85D, 0xFFFFFFFE, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF,
		0x000007A1, 0x00000002
	};

	/// <summary>
	/// P7 and PExt15 equal the top words P[7] and PExt[15], both all ones, so testing z[7] or
	/// zz[15] against them is a one-word pretest before the full array check.
	/// </summary>
	private const uint PInv33 = 0x3D1;
	private const uint P7 = 0xFFFFFFFF;
	private const uint PExt15 = 0xFFFFFFFF;

	public static void Add(uint[] x, uint[] y, uint[] z)
	{
		// The correction runs only when the helper reports a carry or the pretest and bake(z, P)
		// both pass; otherwise z is left as the helper wrote it.
		if (ArrayUtil2.bajz(x, y, z) != 0 || (z[7] == P7 && ArrayUtil2.bake(z, P)))
		{
			BinaryArrayEncoder.avrm(8, PInv33, z);
		}
	}

	public static void AddWide(uint[] xx, uint[] yy, uint[] zz)
	{
		if (BinaryArrayEncoder.avrm(16, xx, yy, zz) != 0 || (zz[15] == PExt15 && BinaryArrayEncoder.avrv(16, zz, PExt)))
		{
			// The correction covers PExtInv.Length, ten words; only when it reports a carry does
			// avrq run over the sixteen-word value from index ten on.
			if (BinaryArrayEncoder.avrm(PExtInv.Length, PExtInv, zz) != 0)
			{
				BinaryArrayEncoder.avrq(16, zz, PExtInv.Length);
			}
		}
	}

	public static void AddOne(uint[] x, uint[] z)
	{
		if (BinaryArrayEncoder.avrp(8, x, z) != 0 || (z[7] == P7 && ArrayUtil2.bake(z, P)))
		{
			BinaryArrayEncoder.avrm(8, PInv33, z);
		}
	}

	/// <summary>
	/// avrm(256, x) yields eight words; the same top-word pretest and bake check then decide
	/// whether bajz applies P to the result.
	/// </summary>
	public static uint[] FromBigInteger(BigInteger x)
	{
		uint[] z = BinaryArrayEncoder.avrm(256, x);
		if (z[7] == P7 && ArrayUtil2.bake(z, P))
		{
			ArrayUtil2.bajz(P, z, 0);
		}
		return z;
	}

	public static void Sqrt(uint[] x, uint[] z)
	{
		if ((x[0] & 1) == 0)
		{
			BinaryArrayEncoder.avrm(8, x, 0, z);
			return;
		}

		uint carry = ArrayUtil2.bajz(x, P, z);
		BinaryArrayEncoder.avrn(8, z, carry);
	}

	public static void Inv(uint[] x, uint[] z)
	{
		FieldSubtractor.amqj(P, x, z);
	}

	public static int IsOne(uint[] x)
	{
		return (int)BinaryArrayEncoder.avrq(8, x);
	}

	public static void Multiply(uint[] x, uint[] y, uint[] z)
	{
		uint[] tt = ArrayUtil2.baka();
		ArrayUtil2.bakc(x, y, tt);
		Reduce(tt, z);
	}

	/// <summary>
	/// Like Multiply, but the sixteen-word product goes into the caller's tt, which is overwritten,
	/// so no scratch is obtained per call.
	/// </summary>
	public static void MultiplyAddToExt(uint[] x, uint[] y, uint[] z, uint[] tt)
	{
		ArrayUtil2.bakc(x, y, tt);
		Reduce(tt, z);
	}

	public static void Subtract(uint[] x, uint[] y, uint[] zz)
	{
		if (ArrayUtil2.bakb(x, y, zz) != 0 || (zz[15] == PExt15 && BinaryArrayEncoder.avrv(16, zz, PExt)))
		{
			if (BinaryArrayEncoder.avrm(PExtInv.Length, PExtInv, zz) != 0)
			{
				BinaryArrayEncoder.avrq(16, zz, PExtInv.Length);
			}
		}
	}

	public static void Negate(uint[] x, uint[] z)
	{
		if (IsOne(x) != 0)
		{
			ArrayUtil2.bakf(P, P, z);
		}
		else
		{
			ArrayUtil2.bakf(P, x, z);
		}
	}

	/// <summary>
	/// 32 bytes fill exactly eight words; the loop draws again until avrs(8, z, P) returns nonzero,
	/// so the number of draws is not fixed.
	/// </summary>
	public static void Random(RandomSource3 r, uint[] z)
	{
		byte[] bytes = new byte[32];
		do
		{
			r.NextBytes(bytes);
			ByteConverter2.bujl(bytes, 0, z, 0, 8);
		}
		while (BinaryArrayEncoder.avrs(8, z, P) == 0);
	}

	/// <summary>
	/// Repeats Random for as long as IsOne reports nonzero for the drawn value.
	/// </summary>
	public static void RandomNonZero(RandomSource3 r, uint[] z)
	{
		do
		{
			Random(r, z);
		}
		while (IsOne(z) != 0);
	}

	/// <summary>
	/// xx holds sixteen words: bajz combines its upper half, from offset 8, with PInv33 and the
	/// lower half into z. The carry cc left over is folded in once more before the usual final
	/// correction.
	/// </summary>
	public static void Reduce(uint[] xx, uint[] z)
	{
		ulong cc = ArrayUtil2.bajz(PInv33, xx, 8, xx, 0, z, 0);
		if (ArrayUtil2.bajz(PInv33, cc, z, 0) != 0 || (z[7] == P7 && ArrayUtil2.bake(z, P)))
		{
			BinaryArrayEncoder.avrm(8, PInv33, z);
		}
	}

	/// <summary>
	/// A zero x skips the helper call, leaving only the top-word pretest and bake check.
	/// </summary>
	public static void ReduceSmall(uint x, uint[] z)
	{
		if ((x != 0 && ArrayUtil2.bajz(PInv33, x, z, 0) != 0) || (z[7] == P7 && ArrayUtil2.bake(z, P)))
		{
			BinaryArrayEncoder.avrm(8, PInv33, z);
		}
	}

	public static void Square(uint[] x, uint[] z)
	{
		uint[] tt = ArrayUtil2.baka();
		ArrayUtil2.baka(x, tt);
		Reduce(tt, z);
	}

	public static void SquareInto(uint[] x, uint[] z, uint[] tt)
	{
		ArrayUtil2.baka(x, tt);
		Reduce(tt, z);
	}

	/// <summary>
	/// The loop runs while --n &gt; 0, so n = 3 gives three squarings (one before the loop, two in
	/// it), and any n of 1 or less gives exactly one.
	/// </summary>
	public static void SquareN(uint[] x, int n, uint[] z)
	{
		uint[] tt = ArrayUtil2.baka();
		ArrayUtil2.baka(x, tt);
		Reduce(tt, z);

		while (--n > 0)
		{
			ArrayUtil2.baka(z, tt);
			Reduce(tt, z);
		}
	}

	/// <summary>
	/// Same sequence as SquareN but with the caller's tt as scratch, so nothing is allocated per
	/// call.
	/// </summary>
	public static void SquareNInto(uint[] x, int n, uint[] z, uint[] tt)
	{
		ArrayUtil2.baka(x, tt);
		Reduce(tt, z);

		while (--n > 0)
		{
			ArrayUtil2.baka(z, tt);
			Reduce(tt, z);
		}
	}

	public static void Multiply3(uint[] x, uint[] y, uint[] z)
	{
		if (ArrayUtil2.bakf(x, y, z) != 0)
		{
			BinaryArrayEncoder.avro(8, PInv33, z);
		}
	}

	public static void SubtractWide(uint[] xx, uint[] yy, uint[] zz)
	{
		if (BinaryArrayEncoder.avrs(16, xx, yy, zz) != 0 && BinaryArrayEncoder.avry(PExtInv.Length, PExtInv, zz) != 0)
		{
			BinaryArrayEncoder.avrm(16, zz, PExtInv.Length);
		}
	}

	public static void Twice(uint[] x, uint[] z)
	{
		if (BinaryArrayEncoder.avrn(8, x, 0, z) != 0 || (z[7] == P7 && ArrayUtil2.bake(z, P)))
		{
			BinaryArrayEncoder.avrm(8, PInv33, z);
		}
	}
}
