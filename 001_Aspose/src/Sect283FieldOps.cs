/*
 * Arithmetic on 283-bit binary polynomials held as five ulong words: bit i sits at bit i%64 of
 * word i/64, and word 4 keeps 27 bits. Addition is word-wise XOR. Products and squares are first
 * built unreduced by MultiplyRaw or SquareRaw, then Reduce folds them back to five words using
 * x^283 = x^12 + x^7 + x^5 + 1. The Accumulate and AddTo variants leave their sums unreduced, so
 * several terms can share one Reduce. Invert, the fourth-power sum and Decompress are chains of
 * these steps.
 */
using System;

internal static class Sect283FieldOps
{
	/// <summary>
	/// Five-word constant used only by Decompress as a fixed field multiplier.
	/// </summary>
	private static readonly ulong[] SqrtFactor = new ulong[]
	{
		878416384462358536UL,
		3513665537849438403UL,
		9369774767598502668UL,
		585610922974906400UL,
		34087042UL
	};

	public static void Add(ulong[] a, ulong[] b, ulong[] z)
	{
		z[0] = a[0] ^ b[0];
		z[1] = a[1] ^ b[1];
		z[2] = a[2] ^ b[2];
		z[3] = a[3] ^ b[3];
		z[4] = a[4] ^ b[4];
	}

	/// <summary>
	/// Adds both inputs into z, so z ends as z + x + y rather than being overwritten.
	/// </summary>
	public static void AddInPlace(ulong[] x, ulong[] y, ulong[] z)
	{
		z[0] ^= x[0] ^ y[0];
		z[1] ^= x[1] ^ y[1];
		z[2] ^= x[2] ^ y[2];
		z[3] ^= x[3] ^ y[3];
		z[4] ^= x[4] ^ y[4];
	}

	public static void AddNine(ulong[] a, ulong[] b, ulong[] z)
	{
		z[0] = a[0] ^ b[0];
		z[1] = a[1] ^ b[1];
		z[2] = a[2] ^ b[2];
		z[3] = a[3] ^ b[3];
		z[4] = a[4] ^ b[4];
		z[5] = a[5] ^ b[5];
		z[6] = a[6] ^ b[6];
		z[7] = a[7] ^ b[7];
		z[8] = a[8] ^ b[8];
	}

	/// <summary>
	/// Flips only bit 0, which adds the constant polynomial 1.
	/// </summary>
	public static void IncrementByOne(ulong[] x, ulong[] z)
	{
		z[0] = x[0] ^ 1uL;
		z[1] = x[1];
		z[2] = x[2];
		z[3] = x[3];
		z[4] = x[4];
	}

	public static void XorInto(ulong[] x, ulong[] z)
	{
		z[0] ^= x[0];
		z[1] ^= x[1];
		z[2] ^= x[2];
		z[3] ^= x[3];
		z[4] ^= x[4];
	}

	public static ulong[] FromBigInteger(Org.BouncyCastle.Math.BigInteger x)
	{
		return BinaryArrayEncoder.avrn(283, x);
	}

	/// <summary>
	/// Computes x + x^4 + x^16 + ... + x^(4^141). z starts as x, and each of the 141 passes (i = 1,
	/// 3, ..., 281) raises z to the fourth power with two reduced squarings and then adds x. By
	/// Horner's rule this builds the sum.
	/// </summary>
	public static void SquareRoot(ulong[] x, ulong[] z)
	{
		ulong[] tt = BinaryArrayEncoder.avrn(9);
		FiveWordMath.Copy(x, z);
		for (int i = 1; i < 283; i += 2)
		{
			Sect283FieldOps.SquareRaw(z, tt);
			Sect283FieldOps.Reduce(tt, z);
			Sect283FieldOps.SquareRaw(z, tt);
			Sect283FieldOps.Reduce(tt, z);
			Sect283FieldOps.XorInto(x, z);
		}
	}

	/// <summary>
	/// Raises x to 2^283 - 2 by an addition chain, where the exponent 2^k - 1 means k one-bits. The
	/// chain goes 2, 4, 8, 16, 17, 34, 35, 70, 140, 141 and 282 ones, and a final squaring gives
	/// the result. A zero input throws. Inputs and outputs may be the same array, because every
	/// product passes through a fresh buffer before Reduce writes it.
	/// </summary>
	public static void Invert(ulong[] x, ulong[] z)
	{
		if (FiveWordMath.IsZero(x))
		{
			throw new InvalidOperationException();
		}

		ulong[] t1 = FiveWordMath.Create();
		ulong[] t2 = FiveWordMath.Create();
		Sect283FieldOps.Square(x, t1);
		Sect283FieldOps.Multiply(t1, x, t1);
		Sect283FieldOps.SquareRepeatedly(t1, 2, t2);
		Sect283FieldOps.Multiply(t2, t1, t2);
		Sect283FieldOps.SquareRepeatedly(t2, 4, t1);
		Sect283FieldOps.Multiply(t1, t2, t1);
		Sect283FieldOps.SquareRepeatedly(t1, 8, t2);
		Sect283FieldOps.Multiply(t2, t1, t2);
		Sect283FieldOps.Square(t2, t2);
		Sect283FieldOps.Multiply(t2, x, t2);
		Sect283FieldOps.SquareRepeatedly(t2, 17, t1);
		Sect283FieldOps.Multiply(t1, t2, t1);
		Sect283FieldOps.Square(t1, t1);
		Sect283FieldOps.Multiply(t1, x, t1);
		Sect283FieldOps.SquareRepeatedly(t1, 35, t2);
		Sect283FieldOps.Multiply(t2, t1, t2);
		Sect283FieldOps.SquareRepeatedly(t2, 70, t1);
		Sect283FieldOps.Multiply(t1, t2, t1);
		Sect283FieldOps.Square(t1, t1);
		Sect283FieldOps.Multiply(t1, x, t1);
		Sect283FieldOps.SquareRepeatedly(t1, 141, t2);
		Sect283FieldOps.Multiply(t2, t1, t2);
		Sect283FieldOps.Square(t2, z);
	}

	public static void Multiply(ulong[] x, ulong[] y, ulong[] zz)
	{
		ulong[] tt = FiveWordMath.CreateWide();
		Sect283FieldOps.MultiplyRaw(x, y, tt);
		Sect283FieldOps.Reduce(tt, zz);
	}

	/// <summary>
	/// zz is a nine-word unreduced accumulator. The product is XORed into it, and the caller must
	/// call Reduce afterwards.
	/// </summary>
	public static void MultiplyAccumulate(ulong[] x, ulong[] y, ulong[] zz)
	{
		ulong[] tt = FiveWordMath.CreateWide();
		Sect283FieldOps.MultiplyRaw(x, y, tt);
		Sect283FieldOps.AddNine(zz, tt, zz);
	}

	public static void MultiplyWideInto(ulong[] x, ulong[] y, ulong[] zz)
	{
		Array.Clear(zz, 0, 10);
		Sect283FieldOps.MultiplyRaw(x, y, zz);
	}

	/// <summary>
	/// Each of the words 5 to 8 is folded four words down at shifts 37, 42, 44 and 49, because 320
	/// - 283 = 37 and the offsets 0, 5, 7 and 12 mirror the x^12 + x^7 + x^5 + 1 terms. The bits
	/// above 27 left in word 4 are folded into word 0 once more. All input is read before zz is
	/// written.
	/// </summary>
	public static void Reduce(ulong[] z, ulong[] zz)
	{
		ulong a0;
		ulong a1;
		ulong a2;
		ulong a3;
		ulong a4;
		ulong a5;
		ulong a6;
		ulong a7;
		ulong a8;
		ulong t9 = z[0];
		a0 = z[1];
		a1 = z[2];
		a2 = z[3];
		a3 = z[4];
		a4 = z[5];
		a5 = z[6];
		a6 = z[7];
		a7 = z[8];
		a2 ^= (a7 << 37) ^ (a7 << 42) ^ (a7 << 44) ^ (a7 << 49);
		a3 ^= (a7 >> 27) ^ (a7 >> 22) ^ (a7 >> 20) ^ (a7 >> 15);
		a1 ^= (a6 << 37) ^ (a6 << 42) ^ (a6 << 44) ^ (a6 << 49);
		a2 ^= (a6 >> 27) ^ (a6 >> 22) ^ (a6 >> 20) ^ (a6 >> 15);
		a0 ^= (a5 << 37) ^ (a5 << 42) ^ (a5 << 44) ^ (a5 << 49);
		a1 ^= (a5 >> 27) ^ (a5 >> 22) ^ (a5 >> 20) ^ (a5 >> 15);
		t9 ^= (a4 << 37) ^ (a4 << 42) ^ (a4 << 44) ^ (a4 << 49);
		a0 ^= (a4 >> 27) ^ (a4 >> 22) ^ (a4 >> 20) ^ (a4 >> 15);
		a8 = a3 >> 27;
		zz[0] = t9 ^ a8 ^ (a8 << 5) ^ (a8 << 7) ^ (a8 << 12);
		zz[1] = a0;
		zz[2] = a1;
		zz[3] = a2;
		zz[4] = a3 & 0x7FFFFFFUL;
	}

	/// <summary>
	/// Folds bits 27 and up of word n+4 into word n with the same pattern, then clears them. This
	/// leaves a five-word window reduced in place.
	/// </summary>
	public static void FoldHighWord(ulong[] x, int n)
	{
		ulong x4 = x[n + 4];
		ulong t4 = x4 >> 27;
		x[n] ^= t4 ^ (t4 << 5) ^ (t4 << 7) ^ (t4 << 12);
		x[n + 4] = x4 & 0x7FFFFFFUL;
	}

	/// <summary>
	/// Each input word pair is split through ShiftReducer into one word kept in a and one returned
	/// through out. a is multiplied by SqrtFactor, and the out words are added into the low three
	/// result words.
	/// </summary>
	public static void Decompress(ulong[] x, ulong[] z)
	{
		ulong[] a = FiveWordMath.Create();
		ulong carry0;
		a[0] = ShiftReducer.InterleaveTwoWords(x[0], x[1], out carry0);
		ulong carry1;
		a[1] = ShiftReducer.InterleaveTwoWords(x[2], x[3], out carry1);
		ulong carry2;
		a[2] = ShiftReducer.SplitEvenOdd(x[4], out carry2);
		Sect283FieldOps.Multiply(a, Sect283FieldOps.SqrtFactor, z);
		z[0] ^= carry0;
		z[1] ^= carry1;
		z[2] ^= carry2;
	}

	public static void Square(ulong[] x, ulong[] z)
	{
		ulong[] tt = BinaryArrayEncoder.avrn(9);
		Sect283FieldOps.SquareRaw(x, tt);
		Sect283FieldOps.Reduce(tt, z);
	}

	public static void SquareAddTo(ulong[] x, ulong[] z)
	{
		ulong[] tt = BinaryArrayEncoder.avrn(9);
		Sect283FieldOps.SquareRaw(x, tt);
		Sect283FieldOps.AddNine(z, tt, z);
	}

	public static void SquareWords(ulong[] x, ulong[] z)
	{
		Sect283FieldOps.SquareRaw(x, z);
	}

	/// <summary>
	/// n must be at least 1. The first squaring runs before the loop test, so n = 3 squares once
	/// and then twice more, and n &lt;= 0 still squares once.
	/// </summary>
	public static void SquareRepeatedly(ulong[] x, int n, ulong[] z)
	{
		ulong[] tt = BinaryArrayEncoder.avrn(9);
		Sect283FieldOps.SquareRaw(x, tt);
		Sect283FieldOps.Reduce(tt, z);
		while (--n > 0)
		{
			Sect283FieldOps.SquareRaw(z, tt);
			Sect283FieldOps.Reduce(tt, z);
		}
	}

	/// <summary>
	/// Returns 0 or 1: bit 0 of x XOR bit 271, which is word 4 shifted right by 15.
	/// </summary>
	public static uint GetTrace(ulong[] x)
	{
		return (uint)((x[0] ^ (x[4] >> 15))) & 1U;
	}

	/// <summary>
	/// Repacks ten 57-bit limbs into 64-bit words, with limb i starting at bit 57i. For example,
	/// limb 1 splits into z[0] &lt;&lt; 57 and z[1] &gt;&gt; 7. Limb 9 starts at bit 513, so its
	/// top bit lands in z[9].
	/// </summary>
	private static void CompactWords(ulong[] z)
	{
		ulong z0;
		ulong z1;
		ulong z2;
		ulong z3;
		ulong z4;
		ulong z5;
		ulong z6;
		ulong z7;
		ulong z8;
		ulong t9 = z[0];
		z0 = z[1];
		z1 = z[2];
		z2 = z[3];
		z3 = z[4];
		z4 = z[5];
		z5 = z[6];
		z6 = z[7];
		z7 = z[8];
		z8 = z[9];
		z[0] = t9 ^ (z0 << 57);
		z[1] = (z0 >> 7) ^ (z1 << 50);
		z[2] = (z1 >> 14) ^ (z2 << 43);
		z[3] = (z2 >> 21) ^ (z3 << 36);
		z[4] = (z3 >> 28) ^ (z4 << 29);
		z[5] = (z4 >> 35) ^ (z5 << 22);
		z[6] = (z5 >> 42) ^ (z6 << 15);
		z[7] = (z6 >> 49) ^ (z7 << 8);
		z[8] = (z7 >> 56) ^ (z8 << 1);
		z[9] = (z8 >> 63);
	}

	/// <summary>
	/// Splits five words into 57-bit limbs so that limb products fit the two-word layout of
	/// MultiplyWordPair. The last limb takes the remaining bits from 228 upward without a mask.
	/// </summary>
	private static void SplitWords(ulong[] x, ulong[] z)
	{
		ulong x0 = x[0];
		ulong x1 = x[1];
		ulong x2 = x[2];
		ulong x3 = x[3];
		ulong x4 = x[4];
		z[0] = x0 & 0x1FFFFFFFFFFFFFFUL;
		z[1] = ((x0 >> 57) ^ (x1 << 7)) & 0x1FFFFFFFFFFFFFFUL;
		z[2] = ((x1 >> 50) ^ (x2 << 14)) & 0x1FFFFFFFFFFFFFFUL;
		z[3] = ((x2 >> 43) ^ (x3 << 21)) & 0x1FFFFFFFFFFFFFFUL;
		z[4] = (x3 >> 36) ^ (x4 << 28);
	}

	/// <summary>
	/// Forms 13 limb products: 5 of matching limbs and 8 of XORed limb sums. It combines them by
	/// XOR into ten 57-bit limbs, then packs those into zz, which must hold ten words.
	/// </summary>
	private static void MultiplyRaw(ulong[] x, ulong[] y, ulong[] zz)
	{
		ulong[] a = new ulong[5];
		ulong[] b = new ulong[5];
		Sect283FieldOps.SplitWords(x, a);
		Sect283FieldOps.SplitWords(y, b);
		// zz also serves as the scratch table for every MultiplyWordPair call, overwriting entries
		// 1 to 7. The output words are therefore written only after all 13 products are stored in
		// w.
		ulong[] z = zz;
		ulong[] w = new ulong[26];
		Sect283FieldOps.MultiplyWordPair(z, a[0], b[0], w, 0);
		Sect283FieldOps.MultiplyWordPair(z, a[1], b[1], w, 2);
		Sect283FieldOps.MultiplyWordPair(z, a[2], b[2], w, 4);
		Sect283FieldOps.MultiplyWordPair(z, a[3], b[3], w, 6);
		Sect283FieldOps.MultiplyWordPair(z, a[4], b[4], w, 8);
		ulong a0_1 = a[0] ^ a[1];
		ulong b0_1 = b[0] ^ b[1];
		ulong a0_2 = a[0] ^ a[2];
		ulong b0_2 = b[0] ^ b[2];
		ulong a2_4 = a[2] ^ a[4];
		ulong b2_4 = b[2] ^ b[4];
		ulong a3_4 = a[3] ^ a[4];
		ulong b3_4 = b[3] ^ b[4];
		Sect283FieldOps.MultiplyWordPair(z, a0_2 ^ a[3], b0_2 ^ b[3], w, 18);
		Sect283FieldOps.MultiplyWordPair(z, a2_4 ^ a[1], b2_4 ^ b[1], w, 20);
		ulong c = a0_1 ^ a3_4;
		ulong d = b0_1 ^ b3_4;
		ulong e = c ^ a[2];
		ulong f = d ^ b[2];
		Sect283FieldOps.MultiplyWordPair(z, c, d, w, 22);
		Sect283FieldOps.MultiplyWordPair(z, e, f, w, 24);
		Sect283FieldOps.MultiplyWordPair(z, a0_1, b0_1, w, 10);
		Sect283FieldOps.MultiplyWordPair(z, a0_2, b0_2, w, 12);
		Sect283FieldOps.MultiplyWordPair(z, a2_4, b2_4, w, 14);
		Sect283FieldOps.MultiplyWordPair(z, a3_4, b3_4, w, 16);
		zz[0] = w[0];
		zz[9] = w[9];
		ulong t0 = w[0] ^ w[1];
		ulong t1 = t0 ^ w[2];
		ulong t2 = t1 ^ w[10];
		zz[1] = t2;
		ulong t3 = w[3] ^ w[4];
		ulong t4 = w[11] ^ w[12];
		ulong t5 = t3 ^ t4;
		ulong t6 = t1 ^ t5;
		zz[2] = t6;
		ulong t7 = t0 ^ t3;
		ulong t8 = w[5] ^ w[6];
		ulong t9 = t7 ^ t8 ^ w[8];
		ulong ta = w[13] ^ w[14];
		ulong tb = t9 ^ ta;
		ulong tc = w[18] ^ w[22] ^ w[24];
		ulong td = tb ^ tc;
		zz[3] = td;
		ulong te = w[7] ^ w[8] ^ w[9];
		ulong tf = te ^ w[17];
		zz[8] = tf;
		ulong tg = te ^ t8;
		ulong th = w[15] ^ w[16];
		ulong ti = tg ^ th;
		zz[7] = ti;
		ulong tj = ti ^ t2;
		ulong tk = w[19] ^ w[20];
		ulong tl = w[25] ^ w[24];
		ulong tm = w[18] ^ w[23];
		ulong tn = tk ^ tl;
		ulong to = tn ^ tm ^ tj;
		zz[4] = to;
		ulong tp = t6 ^ tf;
		ulong tq = tn ^ tp;
		ulong tr = w[21] ^ w[22];
		ulong ts = tq ^ tr;
		zz[5] = ts;
		ulong tt = t9 ^ w[0] ^ w[9] ^ ta ^ w[21] ^ w[23] ^ w[25];
		zz[6] = tt;
		Sect283FieldOps.CompactWords(zz);
	}

	/// <summary>
	/// Carry-less product of two 57-bit values. a[1..7] is filled with c times each 3-bit pattern.
	/// Then b is consumed as its low 3 bits plus 9-bit windows at k = 48, 39, ..., 3, and each
	/// window is looked up as three 3-bit table entries.
	/// </summary>
	private static void MultiplyWordPair(ulong[] a, ulong b, ulong c, ulong[] z, int zOff)
	{
		a[1] = c;
		a[2] = a[1] << 1;
		a[3] = a[2] ^ c;
		a[4] = a[2] << 1;
		a[5] = a[4] ^ c;
		a[6] = a[3] << 1;
		a[7] = a[6] ^ c;
		uint b0 = (uint)(b);
		ulong g = 0UL;
		ulong u = a[b0 & 7];
		int k = 48;
		for (;;)
		{
			b0 = (uint)(b >> k);
			ulong v = a[b0 & 7] ^ ((a[(b0 >> 3) & 7] << 3) ^ (a[(b0 >> 6) & 7] << 6));
			u ^= v << k;
			// C# masks a ulong shift count to six bits, so v >> -k shifts by 64 - k and moves the
			// part of v that overflows 64 bits into g.
			g ^= v >> -k;
			if ((k -= 9) <= 0)
				break;
		}

		// A table entry is at most 59 bits, so shifting it by 6 can lose bit 64. That happens only
		// when bit 56 of c is set and b has a bit at the top of a window (11, 20, ..., 56). The
		// mask restores that bit into g at position k.
		g ^= ((b & 0x0100804020100800UL & (ulong)(((long)c << 7) >> 63))) >> 8;
		// The result is stored as limbs: a low 57 bits, and the remaining high bits taken from u
		// and g.
		z[zOff] = u & 0x1FFFFFFFFFFFFFFUL;
		z[zOff + 1] = (u >> 57) ^ (g << 7);
	}

	private static void SquareRaw(ulong[] a, ulong[] z)
	{
		// The top word of a reduced element holds at most 27 bits, so its low 32 bits are enough
		// for z[8]. Words 0 to 3 go to z[0..7] through ShiftReducer.
		z[8] = ShiftReducer.SpreadUint((uint)(a[4]));
		ShiftReducer.SpreadArray(a, 0, 4, z, 0);
	}
}
