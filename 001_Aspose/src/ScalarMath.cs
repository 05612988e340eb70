/*
 * Does fixed-width scalar arithmetic against Order, held as eight 32-bit words, and OrderSquared,
 * held as sixteen. ReduceScalar and ReduceScalarAlternate bring 48-byte and 64-byte inputs down to
 * 32 bytes. They split each input into 28-bit limbs and fold the high limbs into the low ones.
 * ReduceHashModOrder multiplies two word arrays and writes the 12-word product out as 48 bytes. It
 * then routes those bytes through ReduceScalar and loads the result back as words. TrySqrtRatio
 * runs a bounded shift-and-add loop over 16-word values seeded from the two constants.
 */
using System;

internal static class ScalarMath
{
	private static readonly uint[] Order = new uint[8] { 1559614445u, 1477600026u, 2734136534u, 350157278u, 0u, 0u, 0u, 268435456u };

	private static readonly uint[] OrderSquared = new uint[16]
	{
		2870118761u, 3807245957u, 580428573u, 1745064566u, 3524785598u, 1036971123u, 461123738u, 2712901953u, 1268693629u, 3405925475u,
		3562992538u, 43769659u, 0u, 0u, 0u, 16777216u
	};

	/// <summary>
	/// The bytes are loaded first, so words holds the loaded value on return whatever the
	/// comparison gives.
	/// </summary>
	internal static bool IsReduced(byte[] bytes, uint[] words)
	{
		LoadWords(bytes, words);
		return !ArrayUtil2.bake(words, Order);
	}

	internal static void LoadWords(byte[] bytes, uint[] words)
	{
		ghl.bbxu(bytes, 0, words, 0, 8);
	}

	internal static void ToSignedDigits(int width, sbyte[] digits)
	{
		BitPacker.PackQuantized(Order, width, digits);
	}

	internal static void ReduceHashModOrder(uint[] left, uint[] right, uint[] result)
	{
		uint[] product = new uint[12];
		ArrayUtil2.bakd(left, right, product);
		// Casting the top word of right to int tests its high bit. When that bit is set, two extra
		// accumulations into product, starting at word 4, are made before reduction.
		if ((int)right[3] < 0)
		{
			ArrayUtil2.bajz(Order, 0, product, 4, 0u);
			ArrayUtil2.bajz(left, 0, product, 4, 0);
		}
		byte[] bytes = new byte[48];
		ghl.bbxu(product, 0, 12, bytes, 0);
		LoadWords(ReduceScalar(bytes), result);
	}

	/// <summary>
	/// Limbs sit 28 bits apart, so their byte offsets alternate steps of 4 and 3. Odd limbs are
	/// read from the next whole byte and shifted left by 4; the carry chains settle their overlap
	/// with the limb below. The 48 bytes fill limbs 0 to 13.
	/// </summary>
	internal static byte[] ReduceScalar(byte[] input)
	{
		byte[] result = new byte[32];
		long x00 = ghl.bbxw(input, 0);
		long x01 = (long)((ulong)ghl.bbxv(input, 4) << 4);
		long x02 = ghl.bbxw(input, 7);
		long x03 = (long)((ulong)ghl.bbxv(input, 11) << 4);
		long x04 = ghl.bbxw(input, 14);
		long x05 = (long)((ulong)ghl.bbxv(input, 18) << 4);
		long x06 = ghl.bbxw(input, 21);
		long x07 = (long)((ulong)ghl.bbxv(input, 25) << 4);
		long x08 = ghl.bbxw(input, 28);
		long x09 = (long)((ulong)ghl.bbxv(input, 32) << 4);
		long x10 = ghl.bbxw(input, 35);
		long x11 = (long)((ulong)ghl.bbxv(input, 39) << 4);
		long x12 = ghl.bbxw(input, 42);
		long x13 = (long)((ulong)ghl.bbxu(input, 46) << 4);
		// Each fold step first carries a limb's excess above 28 bits into the limb above. It then
		// subtracts multiples of five fixed constants from the limbs nine places lower. Limb 13,
		// for example, is rewritten into limbs 4 to 8 and is not used again.
		x13 += x12 >> 28;
		x12 &= 0xFFFFFFFu;
		x04 -= x13 * -50998291;
		x05 -= x13 * 19280294;
		x06 -= x13 * 127719000;
		x07 -= x13 * -6428113;
		x08 -= x13 * 5343;
		x12 += x11 >> 28;
		x11 &= 0xFFFFFFFu;
		x03 -= x12 * -50998291;
		x04 -= x12 * 19280294;
		x05 -= x12 * 127719000;
		x06 -= x12 * -6428113;
		x07 -= x12 * 5343;
		x11 += x10 >> 28;
		x10 &= 0xFFFFFFFu;
		x02 -= x11 * -50998291;
		x03 -= x11 * 19280294;
		x04 -= x11 * 127719000;
		x05 -= x11 * -6428113;
		x06 -= x11 * 5343;
		x10 += x09 >> 28;
		x09 &= 0xFFFFFFFu;
		x01 -= x10 * -50998291;
		x02 -= x10 * 19280294;
		x03 -= x10 * 127719000;
		x04 -= x10 * -6428113;
		x05 -= x10 * 5343;
		x08 += x07 >> 28;
		x07 &= 0xFFFFFFFu;
		x09 += x08 >> 28;
		x08 &= 0xFFFFFFFu;
		// Bit 27 of limb 8, which is bit 251 of the value, is added to limb 9 before the last
		// fold. The result may therefore dip below zero. The bit is subtracted again further down.
		long bit = (x08 >> 27) & 1;
		x09 += bit;
		x00 -= x09 * -50998291;
		x01 -= x09 * 19280294;
		x02 -= x09 * 127719000;
		x03 -= x09 * -6428113;
		x04 -= x09 * 5343;
		x01 += x00 >> 28;
		x00 &= 0xFFFFFFFu;
		x02 += x01 >> 28;
		x01 &= 0xFFFFFFFu;
		x03 += x02 >> 28;
		x02 &= 0xFFFFFFFu;
		x04 += x03 >> 28;
		x03 &= 0xFFFFFFFu;
		x05 += x04 >> 28;
		x04 &= 0xFFFFFFFu;
		x06 += x05 >> 28;
		x05 &= 0xFFFFFFFu;
		x07 += x06 >> 28;
		x06 &= 0xFFFFFFFu;
		x08 += x07 >> 28;
		x07 &= 0xFFFFFFFu;
		// After the carry chain, limb 9 holds only the carry out of limb 8. Subtracting bit leaves
		// it at 0 or -1, and ANDing the constants with it adds them back only in the -1 case, with
		// no branch.
		x09 = x08 >> 28;
		x08 &= 0xFFFFFFFu;
		x09 -= bit;
		x00 += x09 & -50998291;
		x01 += x09 & 19280294;
		x02 += x09 & 127719000;
		x03 += x09 & -6428113;
		x04 += x09 & 5343;
		x01 += x00 >> 28;
		x00 &= 0xFFFFFFFu;
		x02 += x01 >> 28;
		x01 &= 0xFFFFFFFu;
		x03 += x02 >> 28;
		x02 &= 0xFFFFFFFu;
		x04 += x03 >> 28;
		x03 &= 0xFFFFFFFu;
		x05 += x04 >> 28;
		x04 &= 0xFFFFFFFu;
		x06 += x05 >> 28;
		x05 &= 0xFFFFFFFu;
		x07 += x06 >> 28;
		x06 &= 0xFFFFFFFu;
		x08 += x07 >> 28;
		x07 &= 0xFFFFFFFu;
		// Pairs of 28-bit limbs form 56-bit words, written at byte offsets 0, 7, 14 and 21. Limb 8
		// goes at offset 28, which fills the 32-byte result.
		ghl.bbxu((ulong)(x00 | (x01 << 28)), result, 0);
		ghl.bbxu((ulong)(x02 | (x03 << 28)), result, 7);
		ghl.bbxu((ulong)(x04 | (x05 << 28)), result, 14);
		ghl.bbxu((ulong)(x06 | (x07 << 28)), result, 21);
		ghl.bbxv((uint)x08, result, 28);
		return result;
	}

	/// <summary>
	/// Performs the same reduction as ReduceScalar on a 64-byte input. It uses 19 limbs, with the
	/// last byte alone as limb 18 (bit 504 upward). Limbs 18 down to 14 get extra fold steps before
	/// the shared tail.
	/// </summary>
	internal static byte[] ReduceScalarAlternate(byte[] input)
	{
		byte[] result = new byte[32];
		long x00 = ghl.bbxw(input, 0);
		long x01 = (long)((ulong)ghl.bbxv(input, 4) << 4);
		long x02 = ghl.bbxw(input, 7);
		long x03 = (long)((ulong)ghl.bbxv(input, 11) << 4);
		long x04 = ghl.bbxw(input, 14);
		long x05 = (long)((ulong)ghl.bbxv(input, 18) << 4);
		long x06 = ghl.bbxw(input, 21);
		long x07 = (long)((ulong)ghl.bbxv(input, 25) << 4);
		long x08 = ghl.bbxw(input, 28);
		long x09 = (long)((ulong)ghl.bbxv(input, 32) << 4);
		long x10 = ghl.bbxw(input, 35);
		long x11 = (long)((ulong)ghl.bbxv(input, 39) << 4);
		long x12 = ghl.bbxw(input, 42);
		long x13 = (long)((ulong)ghl.bbxv(input, 46) << 4);
		long x14 = ghl.bbxw(input, 49);
		long x15 = (long)((ulong)ghl.bbxv(input, 53) << 4);
		long x16 = ghl.bbxw(input, 56);
		long x17 = (long)((ulong)ghl.bbxv(input, 60) << 4);
		long x18 = input[63];
		x09 -= x18 * -50998291;
		x10 -= x18 * 19280294;
		x11 -= x18 * 127719000;
		x12 -= x18 * -6428113;
		x13 -= x18 * 5343;
		x17 += x16 >> 28;
		x16 &= 0xFFFFFFFu;
		x08 -= x17 * -50998291;
		x09 -= x17 * 19280294;
		x10 -= x17 * 127719000;
		x11 -= x17 * -6428113;
		x12 -= x17 * 5343;
		x07 -= x16 * -50998291;
		x08 -= x16 * 19280294;
		x09 -= x16 * 127719000;
		x10 -= x16 * -6428113;
		x11 -= x16 * 5343;
		x15 += x14 >> 28;
		x14 &= 0xFFFFFFFu;
		x06 -= x15 * -50998291;
		x07 -= x15 * 19280294;
		x08 -= x15 * 127719000;
		x09 -= x15 * -6428113;
		x10 -= x15 * 5343;
		x05 -= x14 * -50998291;
		x06 -= x14 * 19280294;
		x07 -= x14 * 127719000;
		x08 -= x14 * -6428113;
		x09 -= x14 * 5343;
		x13 += x12 >> 28;
		x12 &= 0xFFFFFFFu;
		x04 -= x13 * -50998291;
		x05 -= x13 * 19280294;
		x06 -= x13 * 127719000;
		x07 -= x13 * -6428113;
		x08 -= x13 * 5343;
		x12 += x11 >> 28;
		x11 &= 0xFFFFFFFu;
		x03 -= x12 * -50998291;
		x04 -= x12 * 19280294;
		x05 -= x12 * 127719000;
		x06 -= x12 * -6428113;
		x07 -= x12 * 5343;
		x11 += x10 >> 28;
		x10 &= 0xFFFFFFFu;
		x02 -= x11 * -50998291;
		x03 -= x11 * 19280294;
		x04 -= x11 * 127719000;
		x05 -= x11 * -6428113;
		x06 -= x11 * 5343;
		x10 += x09 >> 28;
		x09 &= 0xFFFFFFFu;
		x01 -= x10 * -50998291;
		x02 -= x10 * 19280294;
		x03 -= x10 * 127719000;
		x04 -= x10 * -6428113;
		x05 -= x10 * 5343;
		x08 += x07 >> 28;
		x07 &= 0xFFFFFFFu;
		x09 += x08 >> 28;
		x08 &= 0xFFFFFFFu;
		long bit = (x08 >> 27) & 1;
		x09 += bit;
		x00 -= x09 * -50998291;
		x01 -= x09 * 19280294;
		x02 -= x09 * 127719000;
		x03 -= x09 * -6428113;
		x04 -= x09 * 5343;
		x01 += x00 >> 28;
		x00 &= 0xFFFFFFFu;
		x02 += x01 >> 28;
		x01 &= 0xFFFFFFFu;
		x03 += x02 >> 28;
		x02 &= 0xFFFFFFFu;
		x04 += x03 >> 28;
		x03 &= 0xFFFFFFFu;
		x05 += x04 >> 28;
		x04 &= 0xFFFFFFFu;
		x06 += x05 >> 28;
		x05 &= 0xFFFFFFFu;
		x07 += x06 >> 28;
		x06 &= 0xFFFFFFFu;
		x08 += x07 >> 28;
		x07 &= 0xFFFFFFFu;
		x09 = x08 >> 28;
		x08 &= 0xFFFFFFFu;
		x09 -= bit;
		x00 += x09 & -50998291;
		x01 += x09 & 19280294;
		x02 += x09 & 127719000;
		x03 += x09 & -6428113;
		x04 += x09 & 5343;
		x01 += x00 >> 28;
		x00 &= 0xFFFFFFFu;
		x02 += x01 >> 28;
		x01 &= 0xFFFFFFFu;
		x03 += x02 >> 28;
		x02 &= 0xFFFFFFFu;
		x04 += x03 >> 28;
		x03 &= 0xFFFFFFFu;
		x05 += x04 >> 28;
		x04 &= 0xFFFFFFFu;
		x06 += x05 >> 28;
		x05 &= 0xFFFFFFFu;
		x07 += x06 >> 28;
		x06 &= 0xFFFFFFFu;
		x08 += x07 >> 28;
		x07 &= 0xFFFFFFFu;
		ghl.bbxu((ulong)(x00 | (x01 << 28)), result, 0);
		ghl.bbxu((ulong)(x02 | (x03 << 28)), result, 7);
		ghl.bbxu((ulong)(x04 | (x05 << 28)), result, 14);
		ghl.bbxu((ulong)(x06 | (x07 << 28)), result, 21);
		ghl.bbxv((uint)x08, result, 28);
		return result;
	}

	/// <summary>
	/// Sets modulus to OrderSquared, target from value through baka with 1 added to its lowest
	/// word, and product to Order times value. Each round shifts by the bit-length gap and adds or
	/// subtracts, repeating the step on the 4-word pairs u0/u1 and v0/v1. When modulus falls below
	/// target, the roles swap. Success comes once target is at most 254 bits long, and v0 and v1
	/// are copied out. After 1016 rounds the method returns false.
	/// </summary>
	internal static bool TrySqrtRatio(uint[] value, uint[] first, uint[] second)
	{
		uint[] modulus = new uint[16];
		Array.Copy(OrderSquared, modulus, 16);
		uint[] target = new uint[16];
		ArrayUtil2.baka(value, target);
		target[0]++;
		uint[] product = new uint[16];
		ArrayUtil2.bakc(Order, value, product);
		uint[] temp = new uint[16];
		uint[] u0 = new uint[4];
		Array.Copy(Order, u0, 4);
		uint[] u1 = new uint[4];
		uint[] v0 = new uint[4];
		Array.Copy(value, v0, 4);
		uint[] v1 = new uint[4];
		v1[0] = 1u;
		int iterations = 1016;
		int last = 15;
		int bits = BigIntMath.BitLength(last, target);
		while (bits > 254)
		{
			iterations--;
			if (iterations < 0)
			{
				return false;
			}
			int shift = BigIntMath.HighestBitSigned(last, product) - bits;
			// A shift of -3 gives shift >> 31 = -1, whose complement is 0, so the AND clamps it to
			// 0. A non-negative shift passes unchanged.
			shift &= ~(shift >> 31);
			if ((int)product[last] < 0)
			{
				BigIntMath.AddInPlace(last, shift, modulus, target, product, temp);
				BigIntMath.AddShiftedInPlace(3, shift, u0, u1, v0, v1);
			}
			else
			{
				BigIntMath.SubtractInPlace(last, shift, modulus, target, product, temp);
				BigIntMath.SubtractShiftedInPlace(3, shift, u0, u1, v0, v1);
			}
			if (BigIntMath.IsLessThan(last, modulus, target))
			{
				BigIntMath.Swap(ref u0, ref v0);
				BigIntMath.Swap(ref u1, ref v1);
				BigIntMath.Swap(ref modulus, ref target);
				// After a swap, last narrows to the word holding the old top bit (300 bits gives
				// word 9), and bits is recomputed for the new target.
				last = bits >> 5;
				bits = BigIntMath.BitLength(last, target);
			}
		}
		Array.Copy(v0, first, 4);
		Array.Copy(v1, second, 4);
		return true;
	}

	/// <summary>
	/// Passes 1 to avrm when value[0] is even and 0 when it is odd.
	/// </summary>
	internal static void ConditionalNegate(int flag, uint[] value)
	{
		BinaryArrayEncoder.avrm(8, (int)(~value[0]) & 1, Order, value);
		BinaryArrayEncoder.avrn(8, value, 1u);
	}
}
