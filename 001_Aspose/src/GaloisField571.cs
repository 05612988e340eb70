/*
 * Arithmetic on 571-bit binary-field elements stored as nine 64-bit words. Products are first
 * built as 18 unreduced words, either by MultiplyImpl (carry-less word products with
 * Karatsuba-style cross terms) or by MultiplyPrecomputedImpl against a BuildTable table, and
 * squares come from SquareImpl. Reduce and ReduceTop fold the high bits back using x^571 = x^10 +
 * x^5 + x^2 + 1, which keeps the top word to 59 bits. Invert chains repeated squarings and reduced
 * products.
 */
using System;

internal static class GaloisField571
{
	/// <summary>
	/// Nine-word constant that ReduceWideProduct multiplies with the even-bit half of its input.
	/// </summary>
	private static readonly ulong[] SqrtFactor = new ulong[9]
	{
		3161836309350906777uL, 10804290191530228771uL, 14625517132619890193uL, 7312758566309945096uL, 17890083061325672324uL, 8945041530681231562uL, 13695892802195391589uL, 6847946401097695794uL, 541669439031730457uL
	};

	public static void MultiplyWords(ulong[] x, ulong[] y, ulong[] z)
	{
		BinaryArrayEncoder.avrm(9, x, y, z);
	}

	private static void AddAt(ulong[] x, int xOffset, ulong[] y, int yOffset, ulong[] z, int zOffset)
	{
		BinaryArrayEncoder.avrm(9, x, xOffset, y, yOffset, z, zOffset);
	}

	/// <summary>
	/// XORs both inputs into z, so z accumulates the result instead of being overwritten.
	/// </summary>
	public static void AddWords(ulong[] x, ulong[] y, ulong[] z)
	{
		for (int i = 0; i < 9; i++)
		{
			z[i] ^= x[i] ^ y[i];
		}
	}

	private static void AddWordsAt(ulong[] x, int xOffset, ulong[] y, int yOffset, ulong[] z, int zOffset)
	{
		for (int i = 0; i < 9; i++)
		{
			z[zOffset + i] ^= x[xOffset + i] ^ y[yOffset + i];
		}
	}

	public static void MultiplyWide(ulong[] x, ulong[] y, ulong[] z)
	{
		BinaryArrayEncoder.avrm(18, x, y, z);
	}

	/// <summary>
	/// Flips only the lowest bit and copies the other eight words.
	/// </summary>
	public static void AddOne(ulong[] x, ulong[] z)
	{
		z[0] = x[0] ^ 1;
		for (int i = 1; i < 9; i++)
		{
			z[i] = x[i];
		}
	}

	public static void SquareWords(ulong[] x, ulong[] z)
	{
		BinaryArrayEncoder.avrn(9, x, z);
	}

	public static ulong[] FromBigInteger(Org.BouncyCastle.Math.BigInteger value)
	{
		return BinaryArrayEncoder.avrn(571, value);
	}

	public static void SquareRoot(ulong[] x, ulong[] z)
	{
		ulong[] wide = NineLimbField.CreateWide();
		NineLimbField.Copy(x, z);
		for (int i = 1; i < 571; i += 2)
		{
			SquareImpl(z, wide);
			Reduce(wide, z);
			SquareImpl(z, wide);
			Reduce(wide, z);
			SquareWords(x, z);
		}
	}

	/// <summary>
	/// Zero has no inverse, so it throws InvalidOperationException. The remaining steps are a fixed
	/// chain of Square, SquareRepeated and MultiplyReduced. t2 is set at the start and set again
	/// after the 15-fold squaring, and its last value is multiplied in at the end.
	/// </summary>
	public static void Invert(ulong[] x, ulong[] z)
	{
		if (NineLimbField.IsZero(x))
		{
			throw new InvalidOperationException();
		}
		ulong[] t0 = NineLimbField.Create();
		ulong[] t1 = NineLimbField.Create();
		ulong[] t2 = NineLimbField.Create();
		Square(x, t2);
		Square(t2, t0);
		Square(t0, t1);
		MultiplyReduced(t0, t1, t0);
		SquareRepeated(t0, 2, t1);
		MultiplyReduced(t0, t1, t0);
		MultiplyReduced(t0, t2, t0);
		SquareRepeated(t0, 5, t1);
		MultiplyReduced(t0, t1, t0);
		SquareRepeated(t1, 5, t1);
		MultiplyReduced(t0, t1, t0);
		SquareRepeated(t0, 15, t1);
		MultiplyReduced(t0, t1, t2);
		SquareRepeated(t2, 30, t0);
		SquareRepeated(t0, 30, t1);
		MultiplyReduced(t0, t1, t0);
		SquareRepeated(t0, 60, t1);
		MultiplyReduced(t0, t1, t0);
		SquareRepeated(t1, 60, t1);
		MultiplyReduced(t0, t1, t0);
		SquareRepeated(t0, 180, t1);
		MultiplyReduced(t0, t1, t0);
		SquareRepeated(t1, 180, t1);
		MultiplyReduced(t0, t1, t0);
		MultiplyReduced(t0, t2, z);
	}

	/// <summary>
	/// Builds the unreduced 18-word product in a wide buffer and folds it to nine words with
	/// Reduce.
	/// </summary>
	public static void MultiplyReduced(ulong[] x, ulong[] y, ulong[] z)
	{
		ulong[] wide = NineLimbField.CreateWide();
		MultiplyImpl(x, y, wide);
		Reduce(wide, z);
	}

	public static void MultiplyToSecond(ulong[] x, ulong[] y, ulong[] z)
	{
		ulong[] wide = NineLimbField.CreateWide();
		MultiplyImpl(x, y, wide);
		// Instead of reducing, this passes z and the unreduced product to MultiplyWide, with z
		// also as the output.
		MultiplyWide(z, wide, z);
	}

	public static void MultiplyFresh(ulong[] x, ulong[] y, ulong[] zz)
	{
		// MultiplyImpl only XORs into zz, so all 18 words are cleared first.
		Array.Clear(zz, 0, 18);
		MultiplyImpl(x, y, zz);
	}

	public static void SquareReduced(ulong[] x, ulong[] y, ulong[] z)
	{
		ulong[] wide = NineLimbField.CreateWide();
		MultiplyPrecomputedImpl(x, y, wide);
		Reduce(wide, z);
	}

	public static void SquareMultiply(ulong[] x, ulong[] y, ulong[] z)
	{
		ulong[] wide = NineLimbField.CreateWide();
		MultiplyPrecomputedImpl(x, y, wide);
		MultiplyWide(z, wide, z);
	}

	/// <summary>
	/// Builds 32 nine-word entries. Entry 1 is x, entry 2k comes from entry k through avrm and
	/// ReduceTop, and entry 2k+1 combines entry 1 with entry 2k through AddAt. For example, offset
	/// 18 builds entry 2 from entry 1 and then entry 3. The last avrm call fills the upper 16
	/// entries from the lower 16, and MultiplyPrecomputedImpl uses those for high nibbles.
	/// </summary>
	public static ulong[] BuildTable(ulong[] x)
	{
		int size = 144;
		ulong[] table = new ulong[size << 1];
		Array.Copy(x, 0, table, 9, 9);
		int offset = 0;
		for (int remaining = 7; remaining > 0; remaining--)
		{
			offset += 18;
			BinaryArrayEncoder.avrm(9, table, offset >> 1, 0uL, table, offset);
			ReduceTop(table, offset);
			AddAt(table, 9, table, offset, table, offset + 9);
		}
		BinaryArrayEncoder.avrm(size, table, 0, 4, 0uL, table, size);
		return table;
	}

	/// <summary>
	/// Folds words 9 to 17 into z. Each bit at degree 571 + d is XORed back at degrees d, d + 2, d
	/// + 5 and d + 10, which is why each high word k is shifted left by 5, 7, 10 and 15 into word k
	/// - 9 and right by 59, 57, 54 and 49 into word k - 8.
	/// </summary>
	public static void Reduce(ulong[] xx, ulong[] z)
	{
		// Word 9 first collects the right-shifted spill of word 17 and is folded last, into z[1]
		// and z[0].
		ulong x9 = xx[9];
		ulong word = xx[17];
		ulong carry = x9;
		x9 = carry ^ (word >> 59) ^ (word >> 57) ^ (word >> 54) ^ (word >> 49);
		carry = xx[8] ^ (word << 5) ^ (word << 7) ^ (word << 10) ^ (word << 15);
		for (int k = 16; k >= 10; k--)
		{
			word = xx[k];
			z[k - 8] = carry ^ (word >> 59) ^ (word >> 57) ^ (word >> 54) ^ (word >> 49);
			carry = xx[k - 9] ^ (word << 5) ^ (word << 7) ^ (word << 10) ^ (word << 15);
		}
		word = x9;
		z[1] = carry ^ (word >> 59) ^ (word >> 57) ^ (word >> 54) ^ (word >> 49);
		carry = xx[0] ^ (word << 5) ^ (word << 7) ^ (word << 10) ^ (word << 15);
		// The fold can leave bits at or above bit 59 of z[8], which is degree 571. Those bits are
		// folded once more into z[0], and z[8] is masked to 59 bits.
		ulong top = z[8];
		ulong overflow = top >> 59;
		z[0] = carry ^ overflow ^ (overflow << 2) ^ (overflow << 5) ^ (overflow << 10);
		z[8] = top & 0x07FFFFFFFFFFFFFFuL;
	}

	/// <summary>
	/// Same final step as in Reduce, applied in place to the nine words that start at offset.
	/// </summary>
	public static void ReduceTop(ulong[] z, int offset)
	{
		ulong top = z[offset + 8];
		ulong overflow = top >> 59;
		z[offset] ^= overflow ^ (overflow << 2) ^ (overflow << 5) ^ (overflow << 10);
		z[offset + 8] = top & 0x07FFFFFFFFFFFFFFuL;
	}

	/// <summary>
	/// Splits the nine words into even-position and odd-position bits with ShiftReducer. It then
	/// multiplies the even part by SqrtFactor with reduction and combines the odd part through
	/// MultiplyWords.
	/// </summary>
	public static void ReduceWideProduct(ulong[] x, ulong[] z)
	{
		ulong[] odd = NineLimbField.Create();
		ulong[] even = NineLimbField.Create();
		even[0] = ShiftReducer.InterleaveTwoWords(x[0], x[1], out odd[0]);
		even[1] = ShiftReducer.InterleaveTwoWords(x[2], x[3], out odd[1]);
		even[2] = ShiftReducer.InterleaveTwoWords(x[4], x[5], out odd[2]);
		even[3] = ShiftReducer.InterleaveTwoWords(x[6], x[7], out odd[3]);
		even[4] = ShiftReducer.SplitEvenOdd(x[8], out odd[4]);
		MultiplyReduced(even, SqrtFactor, z);
		MultiplyWords(z, odd, z);
	}

	public static void Square(ulong[] x, ulong[] z)
	{
		ulong[] wide = NineLimbField.CreateWide();
		SquareImpl(x, wide);
		Reduce(wide, z);
	}

	public static void SquareTimes(ulong[] x, ulong[] z)
	{
		ulong[] wide = NineLimbField.CreateWide();
		SquareImpl(x, wide);
		MultiplyWide(z, wide, z);
	}

	public static void SquareInto(ulong[] x, ulong[] zz)
	{
		SquareImpl(x, zz);
	}

	/// <summary>
	/// count is the number of squarings. Because of the pre-decrement loop, count 2 squares twice,
	/// while a count of 0 or below still squares once.
	/// </summary>
	public static void SquareRepeated(ulong[] x, int count, ulong[] z)
	{
		ulong[] wide = NineLimbField.CreateWide();
		SquareImpl(x, wide);
		Reduce(wide, z);
		while (--count > 0)
		{
			SquareImpl(z, wide);
			Reduce(wide, z);
		}
	}

	/// <summary>
	/// Returns the XOR of bits 0, 561 and 569 of x. Bit 561 is bit 49 of word 8, and bit 569 is bit
	/// 57 of word 8.
	/// </summary>
	public static uint Trace(ulong[] x)
	{
		return (uint)(x[0] ^ (x[8] >> 49) ^ (x[8] >> 57)) & 1u;
	}

	private static void MultiplyImpl(ulong[] x, ulong[] y, ulong[] zz)
	{
		ulong[] table = new ulong[16];
		// Each pair x[i], y[i] is multiplied into zz[2i] and zz[2i+1]. The folding below spreads
		// these diagonal terms, and the calls after it add the cross products of XORed pairs (i,
		// j) at offset i + j.
		for (int i = 0; i < 9; i++)
		{
			MultiplyWordAccumulate(table, x[i], y[i], zz, i << 1);
		}
		ulong even = zz[0];
		ulong odd = zz[1];
		even ^= zz[2];
		zz[1] = even ^ odd;
		odd ^= zz[3];
		even ^= zz[4];
		zz[2] = even ^ odd;
		odd ^= zz[5];
		even ^= zz[6];
		zz[3] = even ^ odd;
		odd ^= zz[7];
		even ^= zz[8];
		zz[4] = even ^ odd;
		odd ^= zz[9];
		even ^= zz[10];
		zz[5] = even ^ odd;
		odd ^= zz[11];
		even ^= zz[12];
		zz[6] = even ^ odd;
		odd ^= zz[13];
		even ^= zz[14];
		zz[7] = even ^ odd;
		odd ^= zz[15];
		even ^= zz[16];
		zz[8] = even ^ odd;
		odd ^= zz[17];
		ulong carry = even ^ odd;
		zz[9] = zz[0] ^ carry;
		zz[10] = zz[1] ^ carry;
		zz[11] = zz[2] ^ carry;
		zz[12] = zz[3] ^ carry;
		zz[13] = zz[4] ^ carry;
		zz[14] = zz[5] ^ carry;
		zz[15] = zz[6] ^ carry;
		zz[16] = zz[7] ^ carry;
		zz[17] = zz[8] ^ carry;
		MultiplyWordAccumulate(table, x[0] ^ x[1], y[0] ^ y[1], zz, 1);
		MultiplyWordAccumulate(table, x[0] ^ x[2], y[0] ^ y[2], zz, 2);
		MultiplyWordAccumulate(table, x[0] ^ x[3], y[0] ^ y[3], zz, 3);
		MultiplyWordAccumulate(table, x[1] ^ x[2], y[1] ^ y[2], zz, 3);
		MultiplyWordAccumulate(table, x[0] ^ x[4], y[0] ^ y[4], zz, 4);
		MultiplyWordAccumulate(table, x[1] ^ x[3], y[1] ^ y[3], zz, 4);
		MultiplyWordAccumulate(table, x[0] ^ x[5], y[0] ^ y[5], zz, 5);
		MultiplyWordAccumulate(table, x[1] ^ x[4], y[1] ^ y[4], zz, 5);
		MultiplyWordAccumulate(table, x[2] ^ x[3], y[2] ^ y[3], zz, 5);
		MultiplyWordAccumulate(table, x[0] ^ x[6], y[0] ^ y[6], zz, 6);
		MultiplyWordAccumulate(table, x[1] ^ x[5], y[1] ^ y[5], zz, 6);
		MultiplyWordAccumulate(table, x[2] ^ x[4], y[2] ^ y[4], zz, 6);
		MultiplyWordAccumulate(table, x[0] ^ x[7], y[0] ^ y[7], zz, 7);
		MultiplyWordAccumulate(table, x[1] ^ x[6], y[1] ^ y[6], zz, 7);
		MultiplyWordAccumulate(table, x[2] ^ x[5], y[2] ^ y[5], zz, 7);
		MultiplyWordAccumulate(table, x[3] ^ x[4], y[3] ^ y[4], zz, 7);
		MultiplyWordAccumulate(table, x[0] ^ x[8], y[0] ^ y[8], zz, 8);
		MultiplyWordAccumulate(table, x[1] ^ x[7], y[1] ^ y[7], zz, 8);
		MultiplyWordAccumulate(table, x[2] ^ x[6], y[2] ^ y[6], zz, 8);
		MultiplyWordAccumulate(table, x[3] ^ x[5], y[3] ^ y[5], zz, 8);
		MultiplyWordAccumulate(table, x[1] ^ x[8], y[1] ^ y[8], zz, 9);
		MultiplyWordAccumulate(table, x[2] ^ x[7], y[2] ^ y[7], zz, 9);
		MultiplyWordAccumulate(table, x[3] ^ x[6], y[3] ^ y[6], zz, 9);
		MultiplyWordAccumulate(table, x[4] ^ x[5], y[4] ^ y[5], zz, 9);
		MultiplyWordAccumulate(table, x[2] ^ x[8], y[2] ^ y[8], zz, 10);
		MultiplyWordAccumulate(table, x[3] ^ x[7], y[3] ^ y[7], zz, 10);
		MultiplyWordAccumulate(table, x[4] ^ x[6], y[4] ^ y[6], zz, 10);
		MultiplyWordAccumulate(table, x[3] ^ x[8], y[3] ^ y[8], zz, 11);
		MultiplyWordAccumulate(table, x[4] ^ x[7], y[4] ^ y[7], zz, 11);
		MultiplyWordAccumulate(table, x[5] ^ x[6], y[5] ^ y[6], zz, 11);
		MultiplyWordAccumulate(table, x[4] ^ x[8], y[4] ^ y[8], zz, 12);
		MultiplyWordAccumulate(table, x[5] ^ x[7], y[5] ^ y[7], zz, 12);
		MultiplyWordAccumulate(table, x[5] ^ x[8], y[5] ^ y[8], zz, 13);
		MultiplyWordAccumulate(table, x[6] ^ x[7], y[6] ^ y[7], zz, 13);
		MultiplyWordAccumulate(table, x[6] ^ x[8], y[6] ^ y[8], zz, 14);
		MultiplyWordAccumulate(table, x[7] ^ x[8], y[7] ^ y[8], zz, 15);
	}

	private static void MultiplyPrecomputedImpl(ulong[] x, ulong[] table, ulong[] zz)
	{
		uint mask = 15u;
		for (int shift = 56; shift >= 0; shift -= 8)
		{
			for (int j = 1; j < 9; j += 2)
			{
				uint bits = (uint)(x[j] >> shift);
				uint low = bits & mask;
				uint high = (bits >> 4) & mask;
				AddWordsAt(table, 9 * (int)low, table, 9 * ((int)high + 16), zz, j - 1);
			}
			BinaryArrayEncoder.avrn(16, zz, 0, 8, 0uL);
		}
		for (int shift2 = 56; shift2 >= 0; shift2 -= 8)
		{
			for (int k = 0; k < 9; k += 2)
			{
				uint bits2 = (uint)(x[k] >> shift2);
				uint low2 = bits2 & mask;
				uint high2 = (bits2 >> 4) & mask;
				AddWordsAt(table, 9 * (int)low2, table, 9 * ((int)high2 + 16), zz, k);
			}
			// The avrn call is skipped after the lowest byte position.
			if (shift2 > 0)
			{
				BinaryArrayEncoder.avrn(18, zz, 0, 8, 0uL);
			}
		}
	}

	/// <summary>
	/// Carry-less 64-by-64-bit product, XORed into z[offset] and z[offset + 1]. u[i] holds i times
	/// y without carries, truncated to 64 bits: with y 5, u[3] = 10 ^ 5 = 15. The loop also adds
	/// into high the bits that those left shifts drop off the top of y.
	/// </summary>
	private static void MultiplyWordAccumulate(ulong[] u, ulong x, ulong y, ulong[] z, int offset)
	{
		ulong mask = x;
		ulong yShift = y;
		ulong high = 0uL;
		u[1] = y;
		for (int k = 2; k < 16; k += 2)
		{
			ulong value = u[k / 2] << 1;
			u[k] = value;
			u[k + 1] = value ^ y;
			mask = (mask & 0xFEFEFEFEFEFEFEFEuL) >> 1;
			high ^= mask & (ulong)((long)yShift >> 63);
			yShift <<= 1;
		}
		uint bits = (uint)x;
		ulong low = u[bits & 0xF] ^ (u[(bits >> 4) & 0xF] << 4);
		int shift = 56;
		do
		{
			bits = (uint)(x >> shift);
			ulong part = u[bits & 0xF] ^ (u[(bits >> 4) & 0xF] << 4);
			low ^= part << shift;
			// C# masks a ulong shift count to six bits, so >> -shift shifts right by 64 - shift.
			// This moves the bits that << shift pushed past the word into high.
			high ^= part >> -shift;
		}
		while ((shift -= 8) > 0);
		z[offset] ^= low;
		z[offset + 1] ^= high;
	}

	private static void SquareImpl(ulong[] x, ulong[] zz)
	{
		ShiftReducer.SpreadArray(x, 0, 9, zz, 0);
	}
}
