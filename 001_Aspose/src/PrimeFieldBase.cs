/*
 * Base for elliptic curves over the prime field of a modulus q. An externally supplied q is
 * checked for size and probable primality once per process and recorded in a static concurrent
 * dictionary, while internal construction marks q as trusted without checks. The other members
 * draw random field elements and recover a point from its x-coordinate and one bit of y.
 */
using System;
using System.Collections.Concurrent;
using Org.BouncyCastle.Math;

internal abstract class PrimeFieldBase : Curve
{
	/// <summary>
	/// Maps each recorded modulus to true when it came from internal construction, or to false when
	/// it passed validation; any entry skips further checks.
	/// </summary>
	private static readonly ConcurrentDictionary<BigInteger, bool> PRECOMP_TRUSTED_Q = new ConcurrentDictionary<BigInteger, bool>();

	protected PrimeFieldBase(BigInteger q)
		: this(q, false)
	{
	}

	internal PrimeFieldBase(BigInteger q, bool isInternal)
		: base(FieldConverter.GetPrimeField(q))
	{
		if (isInternal)
		{
			PrimeFieldBase.PRECOMP_TRUSTED_Q.AddOrUpdate(q, true, (key, value) => true);
			return;
		}
		// A modulus that fails validation throws before it is added, so it is checked again on the
		// next construction.
		if (!PrimeFieldBase.PRECOMP_TRUSTED_Q.ContainsKey(q))
		{
			PrimeFieldBase.EnsurePrecompInfo(q);
			PrimeFieldBase.PRECOMP_TRUSTED_Q.TryAdd(q, false);
		}
	}

	public override bool IsValidElement(BigInteger x)
	{
		// Valid elements satisfy 0 <= x < p; null is invalid.
		return x != null && x.GetSignValue() >= 0 && x.CompareTo(this.GetField().GetCharacteristic()) < 0;
	}

	public override FieldElement2 RandomPoint(RandomSource3 random)
	{
		BigInteger p = this.GetField().GetCharacteristic();
		FieldElement2 fieldElement = this.FromBigInteger(PrimeFieldBase.RandomInRange(random, p));
		FieldElement2 fieldElement2 = this.FromBigInteger(PrimeFieldBase.RandomInRange(random, p));
		return fieldElement.Multiply(fieldElement2);
	}

	public override FieldElement2 RandomCheckedPoint(RandomSource3 random)
	{
		BigInteger p = this.GetField().GetCharacteristic();
		// Unlike RandomPoint, both factors lie in [1, p), so for a prime p the product is never
		// zero.
		FieldElement2 fieldElement = this.FromBigInteger(PrimeFieldBase.RandomInRange2(random, p));
		FieldElement2 fieldElement2 = this.FromBigInteger(PrimeFieldBase.RandomInRange2(random, p));
		return fieldElement.Multiply(fieldElement2);
	}

	protected override IPoint CreatePoint(int yTilde, BigInteger X1)
	{
		FieldElement2 x = this.FromBigInteger(X1);
		// Computes y as the square root of (x^2 + a)x + b, which equals x^3 + ax + b; a null root
		// throws, and the root whose low bit matches yTilde is kept.
		FieldElement2 y = x.Square().Add(this.GetA()).Multiply(x).Add(this.GetB()).Sqrt();
		if (y == null)
		{
			throw new ArgumentException(StringTable.GetString(-301733948));
		}
		if (y.TestBitZero() != (yTilde == 1))
		{
			y = y.Negate();
		}
		return this.CreateRawPoint(x, y);
	}

	private static void EnsurePrecompInfo(BigInteger Q)
	{
		// The bit-length limit defaults to 1042 and is checked before the slower primality test.
		int maxBitLength = CipherModes.GetInteger(CipherModes.MaxFieldSizeKey, 1042);
		if (Q.GetBitLength() > maxBitLength)
		{
			throw new ArgumentException(StringTable.GetString(-301854042));
		}
		if (!PrimeFieldBase.IsProbablePrime(Q))
		{
			throw new ArgumentException(StringTable.GetString(-301854080));
		}
	}

	/// <summary>
	/// Miller-Rabin round count by modulus size and certainty: a 256-bit modulus with certainty 100
	/// gives 40 + (100 - 80 + 1) / 2 = 50, and a 1024-bit one gives 4.
	/// </summary>
	private static int GetOddSampleCount(int mBits, int tBits)
	{
		if (mBits >= 1536)
		{
			if (tBits > 100)
			{
				if (tBits > 128)
				{
					return 4 + (tBits - 128 + 1) / 2;
				}
				return 4;
			}
			return 3;
		}
		if (mBits >= 1024)
		{
			if (tBits > 100)
			{
				if (tBits > 112)
				{
					return 5 + (tBits - 112 + 1) / 2;
				}
				return 5;
			}
			return 4;
		}
		if (mBits >= 512)
		{
			if (tBits > 80)
			{
				if (tBits > 100)
				{
					return 7 + (tBits - 100 + 1) / 2;
				}
				return 7;
			}
			return 5;
		}
		if (tBits > 80)
		{
			return 40 + (tBits - 80 + 1) / 2;
		}
		return 40;
	}

	private static bool IsProbablePrime(BigInteger n)
	{
		if (PrimalityTester.HasAnySmallFactors(n))
		{
			return false;
		}
		int certainty = CipherModes.GetInteger(CipherModes.CertaintyKey, 100);
		int oddSampleCount = PrimeFieldBase.GetOddSampleCount(n.GetBitLength(), certainty);
		return PrimalityTester.IsMRProbablePrime(n, RandomSource3.Default, oddSampleCount);
	}

	private static BigInteger RandomInRange(RandomSource3 random, BigInteger rangeMax)
	{
		// Draws values of rangeMax's bit length until one is below rangeMax; RandomInRange2 also
		// rejects zero.
		BigInteger candidate;
		do
		{
			candidate = BigIntegerGenerator.CreateRandomBigInteger(rangeMax.GetBitLength(), random);
		}
		while (candidate.CompareTo(rangeMax) >= 0);
		return candidate;
	}

	private static BigInteger RandomInRange2(RandomSource3 random, BigInteger rangeMax)
	{
		BigInteger candidate;
		do
		{
			candidate = BigIntegerGenerator.CreateRandomBigInteger(rangeMax.GetBitLength(), random);
		}
		while (candidate.GetSignValue() <= 0 || candidate.CompareTo(rangeMax) >= 0);
		return candidate;
	}
}
