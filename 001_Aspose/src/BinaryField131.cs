/// <summary>
/// Implements arithmetic in the binary field GF(2^131). Each element is held as three 64-bit words,
/// low word first, with only 3 bits used in the top word. Addition is word-wise XOR. Multiplication
/// splits each operand into 44-bit limbs, forms carry-less products in MultiplyCore and
/// MultiplyWord, and repacks them with Compact. Reduce then folds every bit at or above position
/// 131 back down, using x^131 = x^8 + x^3 + x^2 + 1. Squaring spreads the bits with Expand before
/// the same reduction. Invert and the repeated squarings are chains of Square and Multiply over
/// five-word intermediates.
/// </summary>
internal static class BinaryField131
{
	/// <summary>
	/// A constant multiplier, used only by ReduceFromPair.
	/// </summary>
	private static readonly ulong[] halfFactor = new ulong[3] { 2791191049453778211uL, 2791191049453778402uL, 6uL };

	/// <summary>
	/// z may be the same array as x or y, because each word is read before it is written.
	/// </summary>
	public static void Add(ulong[] x, ulong[] y, ulong[] z)
	{
		z[0] = x[0] ^ y[0];
		z[1] = x[1] ^ y[1];
		z[2] = x[2] ^ y[2];
	}

	/// <summary>
	/// Leaves z = z + x + y.
	/// </summary>
	public static void AddAssign(ulong[] x, ulong[] y, ulong[] z)
	{
		z[0] ^= x[0] ^ y[0];
		z[1] ^= x[1] ^ y[1];
		z[2] ^= x[2] ^ y[2];
	}

	/// <summary>
	/// Five-word counterpart of Add, used for unreduced products and squares.
	/// </summary>
	public static void AddWide(ulong[] xx, ulong[] yy, ulong[] zz)
	{
		zz[0] = xx[0] ^ yy[0];
		zz[1] = xx[1] ^ yy[1];
		zz[2] = xx[2] ^ yy[2];
		zz[3] = xx[3] ^ yy[3];
		zz[4] = xx[4] ^ yy[4];
	}

	/// <summary>
	/// Adding one flips only bit 0.
	/// </summary>
	public static void AddOne(ulong[] x, ulong[] z)
	{
		z[0] = x[0] ^ 1;
		z[1] = x[1];
		z[2] = x[2];
	}

	public static void XorInto(ulong[] x, ulong[] z)
	{
		z[0] ^= x[0];
		z[1] ^= x[1];
		z[2] ^= x[2];
	}

	public static ulong[] FromBigInteger(Org.BouncyCastle.Math.BigInteger x)
	{
		return BinaryArrayEncoder.avrn(131, x);
	}

	/// <summary>
	/// Starts from z = x. Each of the 65 iterations (i = 1, 3, ..., 129) squares z twice and then
	/// adds x. So z ends as x + x^4 + x^16 + ... + x^(2^130), the sum of x raised to every even
	/// power of two up to 2^130.
	/// </summary>
	public static void Sqrt(ulong[] x, ulong[] z)
	{
		ulong[] wide = BinaryArrayEncoder.avrn(5);
		kbc.bwuc(x, z);
		for (int i = 1; i < 131; i += 2)
		{
			Expand(z, wide);
			Reduce(wide, z);
			Expand(z, wide);
			Reduce(wide, z);
			XorInto(x, z);
		}
	}

	/// <summary>
	/// Raises x to 2^131 - 2 with 130 squarings and 8 multiplications; in this field, that power is
	/// the inverse of a nonzero x. The exponent 2^k - 1 builds up for k = 2, 4, 8, 16, 32 and 64,
	/// then 65 after one squaring and a multiply by x, then 130. The final squaring gives 2^131 -
	/// 2.
	/// </summary>
	public static void Invert(ulong[] x, ulong[] z)
	{
		if (kbc.bwud(x))
		{
			throw new System.InvalidOperationException();
		}
		ulong[] t0 = kbc.bwue();
		ulong[] t1 = kbc.bwue();
		Square(x, t0);
		Multiply(t0, x, t0);
		SquareRepeated(t0, 2, t1);
		Multiply(t1, t0, t1);
		SquareRepeated(t1, 4, t0);
		Multiply(t0, t1, t0);
		SquareRepeated(t0, 8, t1);
		Multiply(t1, t0, t1);
		SquareRepeated(t1, 16, t0);
		Multiply(t0, t1, t0);
		SquareRepeated(t0, 32, t1);
		Multiply(t1, t0, t1);
		Square(t1, t1);
		Multiply(t1, x, t1);
		SquareRepeated(t1, 65, t0);
		Multiply(t0, t1, t0);
		Square(t0, z);
	}

	/// <summary>
	/// Forms the full carry-less product in an eight-word scratch array, then reduces it to three
	/// words.
	/// </summary>
	public static void Multiply(ulong[] x, ulong[] y, ulong[] z)
	{
		ulong[] wide = new ulong[8];
		MultiplyCore(x, y, wide);
		Reduce(wide, z);
	}

	/// <summary>
	/// Adds the unreduced product into the accumulator zz without reducing.
	/// </summary>
	public static void MultiplyAccumulate(ulong[] x, ulong[] y, ulong[] zz)
	{
		ulong[] wide = new ulong[8];
		MultiplyCore(x, y, wide);
		AddWide(zz, wide, zz);
	}

	/// <summary>
	/// MultiplyCore also uses zz as its lookup table, so zz needs at least eight words and zz[0]
	/// must be zero on entry.
	/// </summary>
	public static void MultiplyWide(ulong[] x, ulong[] y, ulong[] zz)
	{
		MultiplyCore(x, y, zz);
	}

	/// <summary>
	/// Word 4 is folded first. Its bit 0 is bit 256, which lands on bits 125, 127, 128 and 133.
	/// Word 3 is folded next, then the bits of word 2 above bit 2, which leaves 3 bits in z[2].
	/// </summary>
	public static void Reduce(ulong[] xx, ulong[] z)
	{
		ulong x0 = xx[0];
		ulong x1 = xx[1];
		ulong x2 = xx[2];
		ulong x3 = xx[3];
		ulong x4 = xx[4];
		x1 ^= (x4 << 61) ^ (x4 << 63);
		x2 ^= (x4 >> 3) ^ (x4 >> 1) ^ x4 ^ (x4 << 5);
		x3 ^= x4 >> 59;
		x0 ^= (x3 << 61) ^ (x3 << 63);
		x1 ^= (x3 >> 3) ^ (x3 >> 1) ^ x3 ^ (x3 << 5);
		x2 ^= x3 >> 59;
		ulong t = x2 >> 3;
		z[0] = x0 ^ t ^ (t << 2) ^ (t << 3) ^ (t << 8);
		z[1] = x1 ^ (t >> 56);
		z[2] = x2 & 7;
	}

	/// <summary>
	/// Reduces in place only the bits above 130 that are held in word offset + 2 of the element
	/// starting at offset.
	/// </summary>
	public static void ReduceAt(ulong[] z, int offset)
	{
		ulong z2 = z[offset + 2];
		ulong t = z2 >> 3;
		z[offset] ^= t ^ (t << 2) ^ (t << 3) ^ (t << 8);
		z[offset + 1] ^= t >> 56;
		z[offset + 2] = z2 & 7;
	}

	/// <summary>
	/// Splits x with the ShiftReducer helpers into a two-word value t and two carry words. It then
	/// multiplies t by halfFactor and XORs the carries into the two low result words.
	/// </summary>
	public static void ReduceFromPair(ulong[] x, ulong[] z)
	{
		ulong[] t = kbc.bwue();
		t[0] = ShiftReducer.bfai(x[0], x[1], out ulong carry0);
		t[1] = ShiftReducer.bfaj(x[2], out ulong carry1);
		Multiply(t, halfFactor, z);
		z[0] ^= carry0;
		z[1] ^= carry1;
	}

	public static void Square(ulong[] x, ulong[] z)
	{
		ulong[] wide = BinaryArrayEncoder.avrn(5);
		Expand(x, wide);
		Reduce(wide, z);
	}

	public static void SquareAddTo(ulong[] x, ulong[] zz)
	{
		ulong[] wide = BinaryArrayEncoder.avrn(5);
		Expand(x, wide);
		AddWide(zz, wide, zz);
	}

	public static void SquareUnreduced(ulong[] x, ulong[] zz)
	{
		Expand(x, zz);
	}

	/// <summary>
	/// Computes x^(2^n) by n squarings that share one buffer. The first squaring always runs, so n
	/// is expected to be at least 1.
	/// </summary>
	public static void SquareRepeated(ulong[] x, int n, ulong[] z)
	{
		ulong[] wide = BinaryArrayEncoder.avrn(5);
		Expand(x, wide);
		Reduce(wide, z);
		while (--n > 0)
		{
			Expand(z, wide);
			Reduce(wide, z);
		}
	}

	/// <summary>
	/// Returns the XOR of bit 0, bit 123 (word 1, bit 59) and bit 129 (word 2, bit 1).
	/// </summary>
	public static uint Trace(ulong[] x)
	{
		return (uint)(int)(x[0] ^ (x[1] >> 59) ^ (x[2] >> 1)) & 1u;
	}

	/// <summary>
	/// Repacks six limbs spaced 44 bits apart (at bits 0, 44, 88, 132, 176 and 220) into contiguous
	/// 64-bit words, and clears zz[5].
	/// </summary>
	private static void Compact(ulong[] zz)
	{
		ulong z0 = zz[0];
		ulong z1 = zz[1];
		ulong z2 = zz[2];
		ulong z3 = zz[3];
		ulong z4 = zz[4];
		ulong z5 = zz[5];
		zz[0] = z0 ^ (z1 << 44);
		zz[1] = (z1 >> 20) ^ (z2 << 24);
		zz[2] = (z2 >> 40) ^ (z3 << 4) ^ (z4 << 48);
		zz[3] = (z3 >> 60) ^ (z5 << 28) ^ (z4 >> 16);
		zz[4] = z5 >> 36;
		zz[5] = 0uL;
	}

	/// <summary>
	/// Computes five 44x44-bit products: the low limbs, the high limbs, the sum of all limbs, and
	/// two evaluations in which limbs 1 and 2 are shifted by one and two bits. The shift-and-XOR
	/// cascades below form a running prefix XOR along each limb.
	/// </summary>
	private static void MultiplyCore(ulong[] x, ulong[] y, ulong[] zz)
	{
		ulong x0 = x[0];
		ulong x1 = x[1];
		ulong x2 = x[2];
		// x2 takes bits 88 to 130 and x1 takes bits 44 to 87, each masked to 44 bits.
		x2 = ((x1 >> 24) ^ (x2 << 40)) & 0xFFFFFFFFFFFuL;
		x1 = ((x0 >> 44) ^ (x1 << 20)) & 0xFFFFFFFFFFFuL;
		x0 &= 0xFFFFFFFFFFFuL;
		ulong y0 = y[0];
		ulong y1 = y[1];
		ulong y2 = y[2];
		y2 = ((y1 >> 24) ^ (y2 << 40)) & 0xFFFFFFFFFFFuL;
		y1 = ((y0 >> 44) ^ (y1 << 20)) & 0xFFFFFFFFFFFuL;
		y0 &= 0xFFFFFFFFFFFuL;
		ulong[] table = zz;
		// h holds the five two-word products at offsets 0, 2, 4, 6 and 8.
		ulong[] h = new ulong[10];
		MultiplyWord(table, x0, y0, h, 0);
		MultiplyWord(table, x2, y2, h, 2);
		ulong xSum = x0 ^ x1 ^ x2;
		ulong ySum = y0 ^ y1 ^ y2;
		MultiplyWord(table, xSum, ySum, h, 4);
		ulong xShift = (x1 << 1) ^ (x2 << 2);
		ulong yShift = (y1 << 1) ^ (y2 << 2);
		MultiplyWord(table, x0 ^ xShift, y0 ^ yShift, h, 6);
		MultiplyWord(table, xSum ^ xShift, ySum ^ yShift, h, 8);
		ulong t6 = h[6] ^ h[8];
		ulong t7 = h[7] ^ h[9];
		ulong v0 = (t6 << 1) ^ h[6];
		ulong v1 = t6 ^ (t7 << 1) ^ h[7];
		ulong v2 = t7;
		ulong u0 = h[0];
		ulong u1 = h[1] ^ h[0] ^ h[4];
		ulong u2 = h[1] ^ h[5];
		ulong w0 = u0 ^ v0 ^ (h[2] << 4) ^ (h[2] << 1);
		ulong w1 = u1 ^ v1 ^ (h[3] << 4) ^ (h[3] << 1);
		ulong w2 = u2 ^ v2;
		w1 ^= w0 >> 44;
		w0 &= 0xFFFFFFFFFFFuL;
		w2 ^= w1 >> 44;
		w1 &= 0xFFFFFFFFFFFuL;
		w0 = (w0 >> 1) ^ ((w1 & 1) << 43);
		w1 = (w1 >> 1) ^ ((w2 & 1) << 43);
		w2 >>= 1;
		w0 ^= w0 << 1;
		w0 ^= w0 << 2;
		w0 ^= w0 << 4;
		w0 ^= w0 << 8;
		w0 ^= w0 << 16;
		w0 ^= w0 << 32;
		w0 &= 0xFFFFFFFFFFFuL;
		w1 ^= w0 >> 43;
		w1 ^= w1 << 1;
		w1 ^= w1 << 2;
		w1 ^= w1 << 4;
		w1 ^= w1 << 8;
		w1 ^= w1 << 16;
		w1 ^= w1 << 32;
		w1 &= 0xFFFFFFFFFFFuL;
		w2 ^= w1 >> 43;
		w2 ^= w2 << 1;
		w2 ^= w2 << 2;
		w2 ^= w2 << 4;
		w2 ^= w2 << 8;
		w2 ^= w2 << 16;
		w2 ^= w2 << 32;
		zz[0] = u0;
		zz[1] = u1 ^ w0 ^ h[2];
		zz[2] = u2 ^ w1 ^ w0 ^ h[3];
		zz[3] = w2 ^ w1;
		zz[4] = w2 ^ h[2];
		zz[5] = h[3];
		Compact(zz);
	}

	/// <summary>
	/// Carry-less product of two 44-bit values, built from a table u[1..7] of y times 1 to 7. u[0]
	/// is read for zero windows but never written here, so it must hold zero. x is consumed 15 bits
	/// at a time as five 3-bit windows, at bit offsets 0, 30 and then 15, which covers 45 bits.
	/// </summary>
	private static void MultiplyWord(ulong[] u, ulong x, ulong y, ulong[] z, int offset)
	{
		u[1] = y;
		u[2] = u[1] << 1;
		u[3] = u[2] ^ y;
		u[4] = u[2] << 1;
		u[5] = u[4] ^ y;
		u[6] = u[3] << 1;
		u[7] = u[6] ^ y;
		uint bits = (uint)x;
		ulong high = 0uL;
		ulong low = u[bits & 7] ^ (u[(int)(bits >> 3) & 7] << 3) ^ (u[(int)(bits >> 6) & 7] << 6) ^ (u[(int)(bits >> 9) & 7] << 9) ^ (u[(int)(bits >> 12) & 7] << 12);
		int shift = 30;
		int next;
		do
		{
			bits = (uint)(x >> shift);
			ulong part = u[bits & 7] ^ (u[(int)(bits >> 3) & 7] << 3) ^ (u[(int)(bits >> 6) & 7] << 6) ^ (u[(int)(bits >> 9) & 7] << 9) ^ (u[(int)(bits >> 12) & 7] << 12);
			low ^= part << shift;
			high ^= part >> (64 - shift);
			next = shift - 15;
			shift = next;
		}
		while (next > 0);
		// The product is stored as a 44-bit low limb plus the bits above it.
		z[offset] = low & 0xFFFFFFFFFFFuL;
		z[offset + 1] = (low >> 44) ^ (high << 20);
	}

	/// <summary>
	/// Writes the five-word unreduced square of x. Only the low byte of x[2] is passed, because a
	/// reduced element uses just 3 bits there.
	/// </summary>
	private static void Expand(ulong[] x, ulong[] zz)
	{
		zz[4] = ShiftReducer.bfaj((byte)x[2]);
		ShiftReducer.bfai(x, 0, 2, zz, 0);
	}
}
