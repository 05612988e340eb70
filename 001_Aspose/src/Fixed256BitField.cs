/*
 * Does modular arithmetic on four-word little-endian values against Modulus, with eight-word
 * variants against extendedModulus. Results go into the last array argument. After each raw step,
 * a carry, or a quick top-word check confirmed by a full comparison, triggers AddCorrection to
 * bring the value back below the modulus. Products and squares are built eight words wide, and
 * ReduceWide folds them back.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class Fixed256BitField
{
	/// <summary>
	/// Word 0 is the least significant. Modulus's top word is 4294967293, so a top word above
	/// 4294967292 is the cheap first sign that a value may have reached the modulus.
	/// </summary>
	internal static readonly uint[] Modulus = new uint[4] { 4294967295u, 4294967295u, 4294967295u, 4294967293u };

	private static readonly uint[] extendedModulus = new uint[8] { 1u, 0u, 0u, 4u, 4294967294u, 4294967295u, 3u, 4294967292u };

	private static readonly uint[] extendedComplement = new uint[8] { 4294967295u, 4294967295u, 4294967295u, 4294967291u, 1u, 0u, 4294967292u, 3u };

	public static void AddModulus(uint[] c, uint[] e, uint[] g)
	{
		if (ByteArrayUtil.acid(c, e, g) != 0 || (g[3] > 4294967292u && ByteArrayUtil.acih(g, Modulus)))
		{
			AddCorrection(g);
		}
	}

	public static void AddModulusOrder(uint[] c, uint[] e, uint[] g)
	{
		if (ArrayUtil2.bajz(c, e, g) != 0 || (g[7] > 4294967291u && ArrayUtil2.bake(g, extendedModulus)))
		{
			BinaryArrayEncoder.avrm(extendedComplement.Length, extendedComplement, g);
		}
	}

	public static void SquareModulus(uint[] c, uint[] e)
	{
		if (BinaryArrayEncoder.avrp(4, c, e) != 0 || (e[3] > 4294967292u && ByteArrayUtil.acih(e, Modulus)))
		{
			AddCorrection(e);
		}
	}

	public static uint[] FromBigInteger(BigInteger c)
	{
		uint[] array = BinaryArrayEncoder.avrm(128, c);
		if (array[3] >= 4294967293u && ByteArrayUtil.acih(array, Modulus))
		{
			ByteArrayUtil.acii(Modulus, array);
		}
		return array;
	}

	public static void Halve(uint[] c, uint[] e)
	{
		if ((c[0] & 1) == 0)
		{
			BinaryArrayEncoder.avrm(4, c, 0u, e);
			return;
		}
		uint c3 = ByteArrayUtil.acid(c, Modulus, e);
		BinaryArrayEncoder.avrn(4, e, c3);
	}

	public static void Negate(uint[] c, uint[] e)
	{
		FieldSubtractor.amqj(Modulus, c, e);
	}

	public static int GetLowBit(uint[] c)
	{
		return (int)BinaryArrayEncoder.avrq(4, c);
	}

	public static void Multiply(uint[] c, uint[] e, uint[] g)
	{
		uint[] array = ByteArrayUtil.acie();
		ByteArrayUtil.acig(c, e, array);
		ReduceWide(array, g);
	}

	public static void MultiplyOrder(uint[] c, uint[] e, uint[] g)
	{
		if (ByteArrayUtil.acif(c, e, g) != 0 || (g[7] > 4294967291u && ArrayUtil2.bake(g, extendedModulus)))
		{
			BinaryArrayEncoder.avrm(extendedComplement.Length, extendedComplement, g);
		}
	}

	public static void NegateCanonical(uint[] c, uint[] e)
	{
		if (GetLowBit(c) != 0)
		{
			ByteArrayUtil.acih(Modulus, Modulus, e);
		}
		else
		{
			ByteArrayUtil.acih(Modulus, c, e);
		}
	}

	public static void RandomValue(RandomSource3 c, uint[] e)
	{
		// Sixteen bytes fill the four words. The whole draw repeats until avrs(4, e, Modulus)
		// returns nonzero.
		byte[] array = new byte[16];
		do
		{
			c.NextBytes(array);
			ByteConverter2.bujl(array, 0, e, 0, 4);
		}
		while (BinaryArrayEncoder.avrs(4, e, Modulus) == 0);
	}

	public static void RandomNonZero(RandomSource3 c, uint[] e)
	{
		do
		{
			RandomValue(c, e);
		}
		while (GetLowBit(e) != 0);
	}

	public static void ReduceWide(uint[] c, uint[] e)
	{
		ulong num = c[0];
		ulong num2 = c[1];
		ulong num3 = c[2];
		ulong num4 = c[3];
		ulong num5 = c[4];
		ulong num6 = c[5];
		ulong num7 = c[6];
		ulong num8 = c[7];
		// Folds from the top word down. Each high word i + 4 is added once to word i and twice to
		// word i + 3, because 2^128 is congruent to 2^97 + 1 modulo Modulus. Word 7 must go first,
		// since its fold feeds word 6, which is folded next.
		num4 += num8;
		num7 += num8 << 1;
		num3 += num7;
		num6 += num7 << 1;
		num2 += num6;
		num5 += num6 << 1;
		num += num5;
		num4 += num5 << 1;
		// Carries ripple upward through the low words, and the 64-bit accumulators hold every sum
		// without loss. Whatever carries out of word 3 is folded again by AddSmall.
		e[0] = (uint)num;
		num2 += num >> 32;
		e[1] = (uint)num2;
		num3 += num2 >> 32;
		e[2] = (uint)num3;
		num4 += num3 >> 32;
		e[3] = (uint)num4;
		AddSmall((uint)(num4 >> 32), e);
	}

	public static void AddSmall(uint c, uint[] e)
	{
		// Adds c times (2^97 + 1), that is, c to word 0 and twice c to word 3. This can carry out
		// of word 3 again, so the loop repeats until no carry is left.
		while (c != 0)
		{
			ulong num = c;
			ulong num2 = e[0] + num;
			e[0] = (uint)num2;
			num2 >>= 32;
			if (num2 != 0)
			{
				num2 += e[1];
				e[1] = (uint)num2;
				num2 >>= 32;
				num2 += e[2];
				e[2] = (uint)num2;
				num2 >>= 32;
			}
			num2 += e[3] + (num << 1);
			e[3] = (uint)num2;
			num2 >>= 32;
			c = (uint)num2;
		}
		if (e[3] >= 4294967293u && ByteArrayUtil.acih(e, Modulus))
		{
			AddCorrection(e);
		}
	}

	public static void Square(uint[] c, uint[] e)
	{
		uint[] array = ByteArrayUtil.acie();
		ByteArrayUtil.acif(c, array);
		ReduceWide(array, e);
	}

	public static void SquareRepeated(uint[] c, int e, uint[] g)
	{
		uint[] array = ByteArrayUtil.acie();
		ByteArrayUtil.acif(c, array);
		ReduceWide(array, g);
		// Squares e times in total and reuses one wide buffer. An e of 1 or less still squares
		// once.
		while (--e > 0)
		{
			ByteArrayUtil.acif(g, array);
			ReduceWide(array, g);
		}
	}

	public static void Subtract(uint[] c, uint[] e, uint[] g)
	{
		if (ByteArrayUtil.acih(c, e, g) != 0)
		{
			SubtractCorrection(g);
		}
	}

	public static void MultiplyWide(uint[] c, uint[] e, uint[] g)
	{
		if (BinaryArrayEncoder.avrs(8, c, e, g) != 0)
		{
			BinaryArrayEncoder.avry(extendedComplement.Length, extendedComplement, g);
		}
	}

	public static void Double(uint[] c, uint[] e)
	{
		if (BinaryArrayEncoder.avrn(4, c, 0u, e) != 0 || (e[3] > 4294967292u && ByteArrayUtil.acih(e, Modulus)))
		{
			AddCorrection(e);
		}
	}

	/// <summary>
	/// Adding 1 to word 0 and 2 to word 3 adds 2^128 minus Modulus. The carry out of word 3 is
	/// dropped, which makes this a subtraction of Modulus.
	/// </summary>
	private static void AddCorrection(uint[] c)
	{
		long num = c[0] + 1L;
		c[0] = (uint)num;
		num >>= 32;
		if (num != 0)
		{
			num += c[1];
			c[1] = (uint)num;
			num >>= 32;
			num += c[2];
			c[2] = (uint)num;
			num >>= 32;
		}
		num += c[3] + 2L;
		c[3] = (uint)num;
	}

	/// <summary>
	/// Does the reverse step: subtracting the same words with signed borrows adds Modulus back
	/// after an underflow.
	/// </summary>
	private static void SubtractCorrection(uint[] c)
	{
		long num = c[0] - 1L;
		c[0] = (uint)num;
		num >>= 32;
		if (num != 0)
		{
			num += c[1];
			c[1] = (uint)num;
			num >>= 32;
			num += c[2];
			c[2] = (uint)num;
			num >>= 32;
		}
		num += c[3] - 2L;
		c[3] = (uint)num;
	}
}
