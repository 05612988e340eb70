/*
 * Draws random BigIntegers for DSA-style parameters, retrying until BigIntegerUtil.NafWeight
 * reaches a quarter of the bit length. It also raises one parameter to a power modulo the prime.
 */
using System;

internal static class BigIntegerHelper
{
	internal static Org.BouncyCastle.Math.BigInteger GenerateRandomPrime(DsaParameters parameters, RandomSource3 random)
	{
		int num = parameters.GetPrivateValueLength();
		// With a private value length n, the result has exactly n bits with the top bit set, and n
		// = 160 needs a weight of at least 40.
		if (num != 0)
		{
			int num2 = num >> 2;
			Org.BouncyCastle.Math.BigInteger bigInteger;
			do
			{
				bigInteger = new Org.BouncyCastle.Math.BigInteger(num, (Random)random).SetBit(num - 1);
			}
			while (BigIntegerUtil.NafWeight(bigInteger) < num2);
			return bigInteger;
		}
		Org.BouncyCastle.Math.BigInteger min = Org.BouncyCastle.Math.BigInteger.Two;
		int num3 = parameters.GetBitLength();
		if (num3 != 0)
		{
			// Otherwise the lower bound is 2, or 2^(L-1) when a bit length L is given. The upper
			// bound is the generator (or the prime when there is none) minus 2.
			min = Org.BouncyCastle.Math.BigInteger.One.ShiftLeft(num3 - 1);
		}
		Org.BouncyCastle.Math.BigInteger bigInteger2 = (parameters.GetGenerator() ?? parameters.GetPrime()).Subtract(Org.BouncyCastle.Math.BigInteger.Two);
		int num4 = bigInteger2.GetBitLength() >> 2;
		Org.BouncyCastle.Math.BigInteger candidate;
		do
		{
			candidate = BigIntegerGenerator.RandomBelow(min, bigInteger2, random);
		}
		while (BigIntegerUtil.NafWeight(candidate) < num4);
		return candidate;
	}

	/// <summary>
	/// Returns GetSubgroupOrder() raised to value, modulo GetPrime().
	/// </summary>
	internal static Org.BouncyCastle.Math.BigInteger ComputeModularInverse(DsaParameters parameters, Org.BouncyCastle.Math.BigInteger value)
	{
		return parameters.GetSubgroupOrder().ModPow(value, parameters.GetPrime());
	}
}
