/*
 * Holds two checked pairs of big integers, two further values and an integer level, all fixed at
 * construction and read back through getters.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class PairParameters
{
	protected readonly BigInteger FirstA, SecondA, FirstB, SecondB, BaseValue, ExtraValue;
	protected readonly int Level;
	public PairParameters(BigInteger[] firstPair, BigInteger[] secondPair, BigInteger baseValue, BigInteger extraValue, int level)
	{
		CheckPair(firstPair, StringTable.xjd(-300961918));
		CheckPair(secondPair, StringTable.xjd(-300961799));
		// Both A fields come from firstPair and both B fields from secondPair: firstPair {p, q}
		// gives FirstA p and SecondA q.
		this.FirstA = firstPair[0];
		this.SecondA = firstPair[1];
		this.FirstB = secondPair[0];
		this.SecondB = secondPair[1];
		this.BaseValue = baseValue;
		this.ExtraValue = extraValue;
		this.Level = level;
	}

	private static void CheckPair(BigInteger[] values, string paramName)
	{
		// Each pair must be a non-null array of exactly two non-null values, and paramName tells
		// which argument failed; baseValue and extraValue are not checked.
		if (values == null || values.Length != 2 || values[0] == null || values[1] == null)
		{
			throw new ArgumentException(StringTable.xjd(-301832082), paramName);
		}
	}

	public BigInteger GetFirstA()
	{
		return this.FirstA;
	}

	public BigInteger GetSecondA()
	{
		return this.SecondA;
	}

	public BigInteger GetFirstB()
	{
		return this.FirstB;
	}

	public BigInteger GetSecondB()
	{
		return this.SecondB;
	}

	public BigInteger GetBaseValue()
	{
		return this.BaseValue;
	}

	public BigInteger GetExtraValue()
	{
		return this.ExtraValue;
	}

	public int GetLevel()
	{
		return this.Level;
	}
}
