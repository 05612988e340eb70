/*
 * Provides arithmetic on five-word (160-bit) unsigned integers tied to the modulus words in
 * PrimeWords, with ten-word intermediates checked against ExtendedPrimeWords. Results go into the
 * last array argument. Several methods follow one pattern: a raw word operation runs first. Then,
 * if it carried, or if the top word is 0xFFFFFFFF and a comparison with the modulus holds, a
 * correction is applied. Five-word forms correct with the constant 21389, and ten-word forms with
 * ExtendedPrimeInverse. The random helpers draw 20 bytes per try and retry until a comparison with
 * PrimeWords passes.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class ModularFieldOps
{
	public ModularFieldOps()
	{
	}
	/// <summary>
	/// Word 0 is least significant, since Halve tests its low bit for odd values, and word 4 is
	/// most significant, as the top-word checks use.
	/// </summary>
	internal static readonly uint[] PrimeWords = new uint[]
	{
		4294945907u,
		4294967294u,
		4294967295u,
		4294967295u,
		4294967295u
	};
	/// <summary>
	/// Ten-word counterpart that Multiply and Subtract compare against when g[9] is 0xFFFFFFFF.
	/// </summary>
	private static readonly uint[] ExtendedPrimeWords = new uint[]
	{
		457489321u,
		42778u,
		1u,
		0u,
		0u,
		4294924518u,
		4294967293u,
		4294967295u,
		4294967295u,
		4294967295u
	};
	/// <summary>
	/// Its length, 7, is the word index from which a further carry is propagated after the
	/// correction.
	/// </summary>
	private static readonly uint[] ExtendedPrimeInverse = new uint[]
	{
		3837477975u,
		4294924517u,
		4294967294u,
		4294967295u,
		4294967295u,
		42777u,
		2u
	};
	public static void Add(uint[] c, uint[] e, uint[] g)
	{
		// The correction runs on a carry out of the add, or when word 4 is 0xFFFFFFFF and the
		// PrimeWords comparison holds; otherwise the raw result stays.
		if (NatHelper.bnpf(c, e, g) != 0u || (g[4] == uint.MaxValue && NatHelper.bnpi(g, ModularFieldOps.PrimeWords)))
		{
			BinaryArrayEncoder.avrm(5, 21389u, g);
		}
	}
	public static void Multiply(uint[] c, uint[] e, uint[] g)
	{
		if (BinaryArrayEncoder.avrm(10, c, e, g) != 0u || (g[9] == uint.MaxValue && BinaryArrayEncoder.avrv(10, g, ModularFieldOps.ExtendedPrimeWords)))
		{
			if (BinaryArrayEncoder.avrm(ModularFieldOps.ExtendedPrimeInverse.Length, ModularFieldOps.ExtendedPrimeInverse, g) != 0u)
			{
				BinaryArrayEncoder.avrq(10, g, ModularFieldOps.ExtendedPrimeInverse.Length);
			}
		}
	}
	public static void Twice(uint[] c, uint[] e)
	{
		if (BinaryArrayEncoder.avrp(5, c, e) != 0u || (e[4] == uint.MaxValue && NatHelper.bnpi(e, ModularFieldOps.PrimeWords)))
		{
			BinaryArrayEncoder.avrm(5, 21389u, e);
		}
	}
	public static uint[] FromBigInteger(BigInteger c)
	{
		// The value is converted into 160 bits; a result that passes the PrimeWords comparison is
		// then adjusted once through bnpk.
		uint[] array = BinaryArrayEncoder.avrm(160, c);
		if (array[4] == uint.MaxValue && NatHelper.bnpi(array, ModularFieldOps.PrimeWords))
		{
			NatHelper.bnpk(ModularFieldOps.PrimeWords, array);
		}
		return array;
	}
	public static void Halve(uint[] c, uint[] e)
	{
		// An even value goes straight to avrm with 0. An odd value is first combined with
		// PrimeWords by bnpf, and the returned carry is passed to avrn.
		if ((c[0] & 1u) == 0u)
		{
			BinaryArrayEncoder.avrm(5, c, 0u, e);
			return;
		}
		uint carry = NatHelper.bnpf(c, ModularFieldOps.PrimeWords, e);
		BinaryArrayEncoder.avrn(5, e, carry);
	}
	public static void Negate(uint[] c, uint[] e)
	{
		FieldSubtractor.amqj(ModularFieldOps.PrimeWords, c, e);
	}
	public static int Signum(uint[] c)
	{
		return (int)BinaryArrayEncoder.avrq(5, c);
	}
	public static void MultiplyThenReduce(uint[] c, uint[] e, uint[] g)
	{
		// The intermediate lands in a bnpg buffer and then goes through Square, which writes g.
		uint[] array = NatHelper.bnpg();
		NatHelper.bnph(c, e, array);
		ModularFieldOps.Square(array, g);
	}
	public static void Subtract(uint[] c, uint[] e, uint[] g)
	{
		if (NatHelper.bnpj(c, e, g) != 0u || (g[9] == uint.MaxValue && BinaryArrayEncoder.avrv(10, g, ModularFieldOps.ExtendedPrimeWords)))
		{
			if (BinaryArrayEncoder.avrm(ModularFieldOps.ExtendedPrimeInverse.Length, ModularFieldOps.ExtendedPrimeInverse, g) != 0u)
			{
				BinaryArrayEncoder.avrq(10, g, ModularFieldOps.ExtendedPrimeInverse.Length);
			}
		}
	}
	public static void NegateIfNonZero(uint[] c, uint[] e)
	{
		if (ModularFieldOps.Signum(c) != 0)
		{
			NatHelper.bnpi(ModularFieldOps.PrimeWords, ModularFieldOps.PrimeWords, e);
			return;
		}
		NatHelper.bnpi(ModularFieldOps.PrimeWords, c, e);
	}
	public static void GenerateRandom(RandomSource3 c, uint[] e)
	{
		byte[] array = new byte[20];
		// Twenty bytes fill the five words of e on each try, and the loop repeats while avrs,
		// comparing e with PrimeWords, returns 0.
		do
		{
			c.NextBytes(array);
			ByteConverter2.bujl(array, 0, e, 0, 5);
		}
		while (BinaryArrayEncoder.avrs(5, e, ModularFieldOps.PrimeWords) == 0);
	}
	public static void GenerateNonZeroRandom(RandomSource3 c, uint[] e)
	{
		do
		{
			ModularFieldOps.GenerateRandom(c, e);
		}
		while (ModularFieldOps.Signum(e) != 0);
	}
	public static void Square(uint[] c, uint[] e)
	{
		// The words from index 5 upward go through bnpf with 21389, together with the words from
		// index 0. The 64-bit carry num is folded in by a second bnpf, and the usual top-word
		// check follows.
		ulong num = NatHelper.bnpf(21389u, c, 5, c, 0, e, 0);
		if (NatHelper.bnpf(21389u, num, e, 0) != 0u || (e[4] == uint.MaxValue && NatHelper.bnpi(e, ModularFieldOps.PrimeWords)))
		{
			BinaryArrayEncoder.avrm(5, 21389u, e);
		}
	}
	public static void FromWord(uint c, uint[] e)
	{
		// By precedence, the condition reads (c nonzero and bnpf carried) or (top word 0xFFFFFFFF
		// and the comparison holds), so a zero c skips bnpf but still gets the top-word check.
		if (c != 0u && NatHelper.bnpf(21389u, c, e, 0) != 0u || (e[4] == uint.MaxValue && NatHelper.bnpi(e, ModularFieldOps.PrimeWords)))
		{
			BinaryArrayEncoder.avrm(5, 21389u, e);
		}
	}
	public static void ToFourthPower(uint[] c, uint[] e)
	{
		uint[] array = NatHelper.bnpg();
		NatHelper.bnpj(c, array);
		ModularFieldOps.Square(array, e);
	}
	public static void SquareRepeatedly(uint[] c, int e, uint[] g)
	{
		uint[] array = NatHelper.bnpg();
		NatHelper.bnpj(c, array);
		ModularFieldOps.Square(array, g);
		// e counts passes in total: one runs before the loop and --e > 0 adds e − 1 more, so e = 3
		// runs three passes, and e of 0 or 1 runs one.
		while (--e > 0)
		{
			NatHelper.bnpj(g, array);
			ModularFieldOps.Square(array, g);
		}
	}
	public static void MultiplyChecked(uint[] c, uint[] e, uint[] g)
	{
		if (NatHelper.bnpi(c, e, g) != 0)
		{
			BinaryArrayEncoder.avro(5, 21389u, g);
		}
	}
	public static void SubtractChecked(uint[] c, uint[] e, uint[] g)
	{
		// Both calls must return nonzero before avrm propagates from word 7.
		if (BinaryArrayEncoder.avrs(10, c, e, g) != 0 && BinaryArrayEncoder.avry(ModularFieldOps.ExtendedPrimeInverse.Length, ModularFieldOps.ExtendedPrimeInverse, g) != 0)
		{
			BinaryArrayEncoder.avrm(10, g, ModularFieldOps.ExtendedPrimeInverse.Length);
		}
	}
	public static void Double(uint[] c, uint[] e)
	{
		if (BinaryArrayEncoder.avrn(5, c, 0u, e) != 0u || (e[4] == uint.MaxValue && NatHelper.bnpi(e, ModularFieldOps.PrimeWords)))
		{
			BinaryArrayEncoder.avrm(5, 21389u, e);
		}
	}
}
