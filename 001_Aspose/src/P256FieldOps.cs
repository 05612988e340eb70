/*
 * Modular arithmetic on 192-bit values held as six 32-bit words, least significant first, against
 * the modulus P256Prime, plus 12-word double-width helpers. Most operations run a raw word-level
 * step first. When that step carries out, or the top word is all ones and a check against the
 * modulus holds, the result is folded back by adding the modulus's complement. Products and
 * squares are formed at 12 words in a buffer from kbc.bwud and brought back to six words by
 * ReduceWide.
 */
using System;

internal sealed class P256FieldOps
{
	internal static readonly uint[] P256Prime = new uint[6] { 4294967295u, 4294967295u, 4294967294u, 4294967295u, 4294967295u, 4294967295u };

	/// <summary>
	/// 12-word constants used by Add, ReduceProduct and SubtractWide for values kept at double
	/// width.
	/// </summary>
	private static readonly uint[] PrimeSquared = new uint[12]
	{
		1u, 0u, 2u, 0u, 1u, 0u, 4294967294u, uint.MaxValue, 4294967293u, uint.MaxValue,
		uint.MaxValue, uint.MaxValue
	};

	private static readonly uint[] PrimeSquaredComplement = new uint[9] { uint.MaxValue, uint.MaxValue, 4294967293u, uint.MaxValue, 4294967294u, uint.MaxValue, 1u, 0u, 2u };

	public P256FieldOps()
	{
	}

	public static void Multiply(uint[] c, uint[] e, uint[] g)
	{
		if (kbc.bwuc(c, e, g) != 0 || (g[5] == uint.MaxValue && kbc.bwug(g, P256Prime)))
		{
			AddPrimeComplement(g);
		}
	}

	public static void ReduceProduct(uint[] c, uint[] e, uint[] g)
	{
		if (BinaryArrayEncoder.avrm(12, c, e, g) != 0 || (g[11] == uint.MaxValue && BinaryArrayEncoder.avrv(12, g, PrimeSquared)))
		{
			// The complement is nine words long; a carry out of the nine-word addition is then
			// pushed through the remaining words of the 12.
			uint[] array = PrimeSquaredComplement;
			if (BinaryArrayEncoder.avrm(array.Length, array, g) != 0)
			{
				BinaryArrayEncoder.avrq(12, g, array.Length);
			}
		}
	}

	public static void Square(uint[] c, uint[] e)
	{
		if (BinaryArrayEncoder.avrp(6, c, e) != 0 || (e[5] == uint.MaxValue && kbc.bwug(e, P256Prime)))
		{
			AddPrimeComplement(e);
		}
	}

	public static uint[] FromBigInteger(Org.BouncyCastle.Math.BigInteger c)
	{
		uint[] array = BinaryArrayEncoder.avrm(192, c);
		if (array[5] == uint.MaxValue && kbc.bwug(array, P256Prime))
		{
			kbc.bwuh(P256Prime, array);
		}
		return array;
	}

	public static void Half(uint[] c, uint[] e)
	{
		// Odd input has P256Prime added first so that it is even before halving; the carry from
		// that addition is passed to the final step so the 193rd bit is kept.
		if ((c[0] & 1) == 0)
		{
			BinaryArrayEncoder.avrm(6, c, 0u, e);
		}
		else
		{
			uint carry = kbc.bwuc(c, P256Prime, e);
			BinaryArrayEncoder.avrn(6, e, carry);
		}
	}

	public static void Negate(uint[] c, uint[] e)
	{
		FieldSubtractor.amqj(P256Prime, c, e);
	}

	public static int GetCarry(uint[] c)
	{
		return (int)BinaryArrayEncoder.avrq(6, c);
	}

	public static void MultiplyAndReduce(uint[] c, uint[] e, uint[] g)
	{
		uint[] array = kbc.bwud();
		kbc.bwuf(c, e, array);
		ReduceWide(array, g);
	}

	public static void Add(uint[] c, uint[] e, uint[] g)
	{
		if (kbc.bwue(c, e, g) != 0 || (g[11] == uint.MaxValue && BinaryArrayEncoder.avrv(12, g, PrimeSquared)))
		{
			uint[] array = PrimeSquaredComplement;
			if (BinaryArrayEncoder.avrm(array.Length, array, g) != 0)
			{
				BinaryArrayEncoder.avrq(12, g, array.Length);
			}
		}
	}

	public static void NegateIfOdd(uint[] c, uint[] e)
	{
		if (GetCarry(c) != 0)
		{
			kbc.bwug(P256Prime, P256Prime, e);
		}
		else
		{
			kbc.bwug(P256Prime, c, e);
		}
	}

	public static void GenerateRandom(RandomSource3 c, uint[] e)
	{
		byte[] array = new byte[24];
		// Rejection loop: 24 fresh bytes are drawn until the check against P256Prime returns
		// nonzero, so the number of draws has no fixed bound.
		do
		{
			c.NextBytes(array);
			ByteConverter2.bujl(array, 0, e, 0, 6);
		}
		while (BinaryArrayEncoder.avrs(6, e, P256Prime) == 0);
	}

	public static void GenerateNonZeroRandom(RandomSource3 c, uint[] e)
	{
		do
		{
			// Repeats whole draws while GetCarry reports nonzero for the result.
			GenerateRandom(c, e);
		}
		while (GetCarry(e) != 0);
	}

	public static void ReduceWide(uint[] c, uint[] e)
	{
		// Folds the upper six words into the lower six: word 0 gets c[0]+c[6]+c[10], word 1 gets
		// c[1]+c[7]+c[11], word 2 gets c[2]+c[6]+c[8]+c[10], word 3 gets c[3]+c[7]+c[9]+c[11],
		// word 4 gets c[4]+c[8]+c[10] and word 5 gets c[5]+c[9]+c[11], all in 64-bit accumulators.
		ulong high6 = c[6];
		ulong high7 = c[7];
		ulong high8 = c[8];
		ulong high9 = c[9];
		ulong high10 = c[10];
		ulong high11 = c[11];
		ulong sumEven = high6 + high10;
		ulong sumOdd = high7 + high11;
		ulong carry = 0uL;
		carry += c[0] + sumEven;
		uint low0 = (uint)carry;
		carry >>= 32;
		carry += c[1] + sumOdd;
		e[1] = (uint)carry;
		carry >>= 32;
		sumEven += high8;
		sumOdd += high9;
		carry += c[2] + sumEven;
		// Word 2 is held back in middle because the carry out of word 5 is added again both at
		// word 0 and here, the same positions AddPrimeComplement uses.
		ulong middle = (uint)carry;
		carry >>= 32;
		carry += c[3] + sumOdd;
		e[3] = (uint)carry;
		carry >>= 32;
		sumEven -= high6;
		sumOdd -= high7;
		carry += c[4] + sumEven;
		e[4] = (uint)carry;
		carry >>= 32;
		carry += c[5] + sumOdd;
		e[5] = (uint)carry;
		carry >>= 32;
		middle += carry;
		carry += low0;
		e[0] = (uint)carry;
		carry >>= 32;
		if (carry != 0)
		{
			carry += e[1];
			e[1] = (uint)carry;
			middle += carry >> 32;
		}
		e[2] = (uint)middle;
		carry = middle >> 32;
		// A carry still left above word 2 is pushed up from word 3; if that overflows, or the
		// top-word check holds, one last complement addition finishes the reduction.
		if ((carry != 0 && BinaryArrayEncoder.avrq(6, e, 3) != 0) || (e[5] == uint.MaxValue && kbc.bwug(e, P256Prime)))
		{
			AddPrimeComplement(e);
		}
	}

	public static void AddSmall(uint c, uint[] e)
	{
		// Adds c at word 0 and again at word 2, the same positions AddPrimeComplement uses.
		ulong carry = 0uL;
		if (c != 0)
		{
			carry += (ulong)e[0] + c;
			e[0] = (uint)carry;
			carry >>= 32;
			if (carry != 0)
			{
				carry += e[1];
				e[1] = (uint)carry;
				carry >>= 32;
			}
			carry += (ulong)e[2] + c;
			e[2] = (uint)carry;
			carry >>= 32;
		}
		if ((carry != 0 && BinaryArrayEncoder.avrq(6, e, 3) != 0) || (e[5] == uint.MaxValue && kbc.bwug(e, P256Prime)))
		{
			AddPrimeComplement(e);
		}
	}

	public static void SquareReduce(uint[] c, uint[] e)
	{
		uint[] array = kbc.bwud();
		kbc.bwue(c, array);
		ReduceWide(array, e);
	}

	public static void SquareRepeated(uint[] c, int e, uint[] g)
	{
		uint[] array = kbc.bwud();
		kbc.bwue(c, array);
		ReduceWide(array, g);
		// Squares e times in total: e = 3 gives three squarings, and e ≤ 1 gives one.
		while (--e > 0)
		{
			kbc.bwue(g, array);
			ReduceWide(array, g);
		}
	}

	public static void Subtract(uint[] c, uint[] e, uint[] g)
	{
		if (kbc.bwug(c, e, g) != 0)
		{
			// A borrow means the six words wrapped past zero; taking the complement back off
			// corrects the wrap modulo P256Prime.
			SubtractPrimeComplement(g);
		}
	}

	public static void SubtractWide(uint[] c, uint[] e, uint[] g)
	{
		if (BinaryArrayEncoder.avrs(12, c, e, g) != 0)
		{
			uint[] array = PrimeSquaredComplement;
			if (BinaryArrayEncoder.avry(array.Length, array, g) != 0)
			{
				BinaryArrayEncoder.avrm(12, g, array.Length);
			}
		}
	}

	public static void Double(uint[] c, uint[] e)
	{
		if (BinaryArrayEncoder.avrn(6, c, 0u, e) != 0 || (e[5] == uint.MaxValue && kbc.bwug(e, P256Prime)))
		{
			AddPrimeComplement(e);
		}
	}

	private static void AddPrimeComplement(uint[] c)
	{
		// Adds 1 at word 0 and 1 at word 2, that is 2^64 + 1, carrying through word 1 and then
		// through words 3–5.
		long carry = c[0] + 1L;
		c[0] = (uint)carry;
		carry >>= 32;
		if (carry != 0L)
		{
			carry += c[1];
			c[1] = (uint)carry;
			carry >>= 32;
		}
		carry += c[2] + 1L;
		c[2] = (uint)carry;
		carry >>= 32;
		if (carry != 0L)
		{
			BinaryArrayEncoder.avrq(6, c, 3);
		}
	}

	private static void SubtractPrimeComplement(uint[] c)
	{
		// Mirror of AddPrimeComplement, subtracting 1 at word 0 and at word 2; the arithmetic
		// shift of the signed accumulator yields -1 when there is a borrow.
		long borrow = (long)((ulong)c[0] - 1uL);
		c[0] = (uint)borrow;
		borrow >>= 32;
		if (borrow != 0L)
		{
			borrow += c[1];
			c[1] = (uint)borrow;
			borrow >>= 32;
		}
		borrow += (long)((ulong)c[2] - 1uL);
		c[2] = (uint)borrow;
		borrow >>= 32;
		if (borrow != 0L)
		{
			BinaryArrayEncoder.avrm(6, c, 3);
		}
	}
}
