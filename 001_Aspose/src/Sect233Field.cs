/*
 * Arithmetic in the binary field of 233-bit elements with reduction by x^233 = x^74 + 1. An
 * element is four ulongs with 41 bits used in the top word; an unreduced product is eight ulongs.
 * Multiply and Square build the 8-word result through MultiplyImpl or SquareExpand, and Reduce
 * folds it back to four words. Addition is XOR in characteristic two. Invert is a chain of
 * squarings and multiplications, and HalfTrace alternates double squarings with adding x.
 */
using System;

internal static class Sect233Field
{
	public static void Add(ulong[] x, ulong[] y, ulong[] z)
	{
		z[0] = x[0] ^ y[0];
		z[1] = x[1] ^ y[1];
		z[2] = x[2] ^ y[2];
		z[3] = x[3] ^ y[3];
	}

	public static void AddInto(ulong[] x, ulong[] y, ulong[] z)
	{
		z[0] ^= x[0] ^ y[0];
		z[1] ^= x[1] ^ y[1];
		z[2] ^= x[2] ^ y[2];
		z[3] ^= x[3] ^ y[3];
	}

	public static void XorWide(ulong[] xx, ulong[] yy, ulong[] zz)
	{
		zz[0] = xx[0] ^ yy[0];
		zz[1] = xx[1] ^ yy[1];
		zz[2] = xx[2] ^ yy[2];
		zz[3] = xx[3] ^ yy[3];
		zz[4] = xx[4] ^ yy[4];
		zz[5] = xx[5] ^ yy[5];
		zz[6] = xx[6] ^ yy[6];
		zz[7] = xx[7] ^ yy[7];
	}

	public static void AddOne(ulong[] x, ulong[] z)
	{
		z[0] = x[0] ^ 1uL;
		z[1] = x[1];
		z[2] = x[2];
		z[3] = x[3];
	}

	public static void XorInto(ulong[] x, ulong[] z)
	{
		z[0] ^= x[0];
		z[1] ^= x[1];
		z[2] ^= x[2];
		z[3] ^= x[3];
	}

	public static ulong[] FromBigInteger(Org.BouncyCastle.Math.BigInteger x)
	{
		return BinaryArrayEncoder.avrn(233, x);
	}

	public static void HalfTrace(ulong[] x, ulong[] z)
	{
		ulong[] tt = ArrayUtil2.bakc();
		ArrayUtil2.bajz(x, z);
		// Runs 116 times (i = 1, 3, ..., 231), each time replacing z with z^4 + x, starting from z
		// = x.
		for (int i = 1; i < 233; i += 2)
		{
			SquareExpand(z, tt);
			Reduce(tt, z);
			SquareExpand(z, tt);
			Reduce(tt, z);
			XorInto(x, z);
		}
	}

	public static void Invert(ulong[] x, ulong[] z)
	{
		// Throws InvalidOperationException when ArrayUtil2.baka(x) is true.
		if (ArrayUtil2.baka(x))
		{
			throw new InvalidOperationException();
		}
		ulong[] t0 = ArrayUtil2.bakb();
		ulong[] t1 = ArrayUtil2.bakb();
		// Builds x^(2^k - 1) for k = 2, 3, 6, 7, 14, 28, 29, 58, 116 and 232; the final squaring
		// gives x^(2^233 - 2), the inverse of a nonzero x.
		Square(x, t0);
		Multiply(t0, x, t0);
		Square(t0, t0);
		Multiply(t0, x, t0);
		SquareRepeated(t0, 3, t1);
		Multiply(t1, t0, t1);
		Square(t1, t1);
		Multiply(t1, x, t1);
		SquareRepeated(t1, 7, t0);
		Multiply(t0, t1, t0);
		SquareRepeated(t0, 14, t1);
		Multiply(t1, t0, t1);
		Square(t1, t1);
		Multiply(t1, x, t1);
		SquareRepeated(t1, 29, t0);
		Multiply(t0, t1, t0);
		SquareRepeated(t0, 58, t1);
		Multiply(t1, t0, t1);
		SquareRepeated(t1, 116, t0);
		Multiply(t0, t1, t0);
		Square(t0, z);
	}

	public static void Multiply(ulong[] x, ulong[] y, ulong[] z)
	{
		ulong[] tt = ArrayUtil2.bakc();
		MultiplyImpl(x, y, tt);
		Reduce(tt, z);
	}

	public static void MultiplyAdd(ulong[] x, ulong[] y, ulong[] zz)
	{
		ulong[] tt = ArrayUtil2.bakc();
		// Adds the unreduced 8-word product into zz, leaving reduction to the caller.
		MultiplyImpl(x, y, tt);
		XorWide(zz, tt, zz);
	}

	public static void MultiplyOverwrite(ulong[] x, ulong[] y, ulong[] zz)
	{
		// MultiplyImpl accumulates with XOR, so zz is cleared first.
		Array.Clear(zz, 0, 8);
		MultiplyImpl(x, y, zz);
	}

	public static void Reduce(ulong[] xx, ulong[] z)
	{
		ulong x0 = xx[0];
		ulong x1 = xx[1];
		ulong x2 = xx[2];
		ulong x3 = xx[3];
		ulong x4 = xx[4];
		ulong x5 = xx[5];
		ulong x6 = xx[6];
		ulong x7 = xx[7];
		// Each high word folds into lower words through x^233 = x^74 + 1, e.g. bit 0 of word 7 is
		// x^448 = x^233 * x^215, which becomes x^215 + x^289, that is word 3 bit 23 and word 4 bit
		// 33.
		x3 ^= x7 << 23;
		x4 ^= x7 >> 41;
		x4 ^= x7 << 33;
		x5 ^= x7 >> 31;
		x2 ^= x6 << 23;
		x3 ^= x6 >> 41;
		x3 ^= x6 << 33;
		x4 ^= x6 >> 31;
		x1 ^= x5 << 23;
		x2 ^= x5 >> 41;
		x2 ^= x5 << 33;
		x3 ^= x5 >> 31;
		x0 ^= x4 << 23;
		x1 ^= x4 >> 41;
		x1 ^= x4 << 33;
		x2 ^= x4 >> 31;
		// Bits 233 and above still in word 3 go to bit 0 and to bit 74 (word 1 bit 10), then word
		// 3 is masked to 41 bits.
		ulong top = x3 >> 41;
		z[0] = x0 ^ top;
		z[1] = x1 ^ (top << 10);
		z[2] = x2;
		z[3] = x3 & 0x1FFFFFFFFFF;
	}

	public static void ReduceStep(ulong[] z, int offset)
	{
		// Same final fold as Reduce for one 4-word element starting at offset.
		ulong word = z[offset + 3];
		ulong top = word >> 41;
		z[offset] ^= top;
		z[offset + 1] ^= top << 10;
		z[offset + 3] = word & 0x1FFFFFFFFFF;
	}

	public static void SquareInterleaved(ulong[] x, ulong[] z)
	{
		ulong odd0 = ShiftReducer.InterleaveTwoWords(x[0], x[1], out var even0);
		ulong even1;
		ulong odd1 = ShiftReducer.InterleaveTwoWords(x[2], x[3], out even1);
		ulong odd2 = odd1 >> 27;
		odd1 ^= (odd0 >> 27) | (odd1 << 37);
		odd0 ^= odd0 << 37;
		ulong[] tt = ArrayUtil2.bakc();
		int[] positions = new int[3] { 32, 117, 191 };
		foreach (int position in positions)
		{
			int word = position >> 6;
			int bit = position & 0x3F;
			tt[word] ^= odd0 << bit;
			// The shifts are taken mod 64, so >> -bit shifts by 64 - bit.
			tt[word + 1] ^= (odd1 << bit) | (odd0 >> -bit);
			tt[word + 2] ^= (odd2 << bit) | (odd1 >> -bit);
			tt[word + 3] ^= odd2 >> -bit;
		}
		Reduce(tt, z);
		z[0] ^= even0;
		z[1] ^= even1;
	}

	public static void Square(ulong[] x, ulong[] z)
	{
		ulong[] tt = ArrayUtil2.bakc();
		SquareExpand(x, tt);
		Reduce(tt, z);
	}

	public static void SquareAdd(ulong[] x, ulong[] zz)
	{
		ulong[] tt = ArrayUtil2.bakc();
		SquareExpand(x, tt);
		XorWide(zz, tt, zz);
	}

	public static void SquareUnreduced(ulong[] x, ulong[] zz)
	{
		SquareExpand(x, zz);
	}

	/// <summary>
	/// The first squaring always happens, so n of 1 or less squares once; n = 3 squares three
	/// times.
	/// </summary>
	public static void SquareRepeated(ulong[] x, int n, ulong[] z)
	{
		ulong[] tt = ArrayUtil2.bakc();
		SquareExpand(x, tt);
		Reduce(tt, z);
		while (--n > 0)
		{
			SquareExpand(z, tt);
			Reduce(tt, z);
		}
	}

	public static uint TraceBit(ulong[] x)
	{
		// Returns bit 0 of word 0 XOR bit 31 of word 2.
		return (uint)(x[0] ^ (x[2] >> 31)) & 1u;
	}

	private static void CompactExtended(ulong[] zz)
	{
		// Repacks 8 limbs spaced 59 bits apart into contiguous 64-bit words, e.g. limb 1 starts at
		// bit 59.
		ulong z0 = zz[0];
		ulong z1 = zz[1];
		ulong z2 = zz[2];
		ulong z3 = zz[3];
		ulong z4 = zz[4];
		ulong z5 = zz[5];
		ulong z6 = zz[6];
		ulong z7 = zz[7];
		zz[0] = z0 ^ (z1 << 59);
		zz[1] = (z1 >> 5) ^ (z2 << 54);
		zz[2] = (z2 >> 10) ^ (z3 << 49);
		zz[3] = (z3 >> 15) ^ (z4 << 44);
		zz[4] = (z4 >> 20) ^ (z5 << 39);
		zz[5] = (z5 >> 25) ^ (z6 << 34);
		zz[6] = (z6 >> 30) ^ (z7 << 29);
		zz[7] = z7 >> 35;
	}

	private static void Expand59(ulong[] x, ulong[] z)
	{
		ulong x0 = x[0];
		ulong x1 = x[1];
		ulong x2 = x[2];
		ulong x3 = x[3];
		// Splits 233 bits into 59-bit limbs; the last limb holds the remaining 56 bits and is not
		// masked.
		z[0] = x0 & 0x7FFFFFFFFFFFFFFuL;
		z[1] = ((x0 >> 59) ^ (x1 << 5)) & 0x7FFFFFFFFFFFFFFuL;
		z[2] = ((x1 >> 54) ^ (x2 << 10)) & 0x7FFFFFFFFFFFFFFuL;
		z[3] = (x2 >> 49) ^ (x3 << 15);
	}

	private static void MultiplyImpl(ulong[] x, ulong[] y, ulong[] zz)
	{
		ulong[] a = new ulong[4];
		ulong[] b = new ulong[4];
		Expand59(x, a);
		Expand59(y, b);
		ulong[] table = new ulong[8];
		// Karatsuba-style: the four limb products, then products of XORed limb pairs, combined
		// with XOR passes that subtract the overlapping terms.
		MultiplyWord(table, a[0], b[0], zz, 0);
		MultiplyWord(table, a[1], b[1], zz, 1);
		MultiplyWord(table, a[2], b[2], zz, 2);
		MultiplyWord(table, a[3], b[3], zz, 3);
		for (int i = 5; i > 0; i--)
		{
			zz[i] ^= zz[i - 1];
		}
		MultiplyWord(table, a[0] ^ a[1], b[0] ^ b[1], zz, 1);
		MultiplyWord(table, a[2] ^ a[3], b[2] ^ b[3], zz, 3);
		for (int j = 7; j > 1; j--)
		{
			zz[j] ^= zz[j - 2];
		}
		ulong a02 = a[0] ^ a[2];
		ulong a13 = a[1] ^ a[3];
		ulong b02 = b[0] ^ b[2];
		ulong b13 = b[1] ^ b[3];
		MultiplyWord(table, a02 ^ a13, b02 ^ b13, zz, 3);
		ulong[] middle = new ulong[3];
		MultiplyWord(table, a02, b02, middle, 0);
		MultiplyWord(table, a13, b13, middle, 1);
		ulong m0 = middle[0];
		ulong m1 = middle[1];
		ulong m2 = middle[2];
		zz[2] ^= m0;
		zz[3] ^= (m0 ^ m1);
		zz[4] ^= (m2 ^ m1);
		zz[5] ^= m2;
		CompactExtended(zz);
	}

	private static void MultiplyWord(ulong[] table, ulong x, ulong y, ulong[] z, int offset)
	{
		// table[k] is the carry-less product k*y for k 1..7; table[0] is never written and stays
		// zero because the caller allocates the array fresh.
		table[1] = y;
		table[2] = table[1] << 1;
		table[3] = table[2] ^ y;
		table[4] = table[2] << 1;
		table[5] = table[4] ^ y;
		table[6] = table[3] << 1;
		table[7] = table[6] ^ y;
		uint bits = (uint)x;
		ulong high = 0uL;
		// Bits 0..5 of x first, then 6 bits at a time from bit 54 down to bit 6, covering all 59
		// bits; the high part of each shifted partial lands in high.
		ulong low = table[bits & 7] ^ (table[(bits >> 3) & 7] << 3);
		int shift = 54;
		ulong partial;
		while (true)
		{
			bits = (uint)(x >> shift);
			partial = table[bits & 7] ^ (table[(bits >> 3) & 7] << 3);
			low ^= partial << shift;
			high ^= partial >> -shift;
			int next = shift - 6;
			shift = next;
			if (next <= 0)
			{
				break;
			}
		}
		// The product, up to 118 bits, is split into a 59-bit limb at offset and the rest at
		// offset + 1, both XORed in.
		z[offset] ^= low & 0x7FFFFFFFFFFFFFFuL;
		z[offset + 1] ^= (low >> 59) ^ (high << 5);
	}

	private static void SquareExpand(ulong[] x, ulong[] zz)
	{
		ShiftReducer.SpreadArray(x, 0, 4, zz, 0);
	}
}
