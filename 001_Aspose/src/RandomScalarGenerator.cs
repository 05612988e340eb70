/*
 * Produces random BigInteger values below a stored bound. Generate records the bound and the
 * random source, and Candidate, which needs Generate called first, keeps drawing until cjlm() is
 * at least 1 and the value is below the bound.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class RandomScalarGenerator : IPrimeGenerator
{
	public bool IsProbablePrime()
	{
		return false;
	}

	public void Generate(BigInteger c, RandomSource3 e)
	{
		this.upperBound = c;
		this.random = e;
	}

	public void Verify(BigInteger c, BigInteger e, byte[] g)
	{
		throw new InvalidOperationException(StringTable.xjd(-301854997));
	}

	public BigInteger Candidate()
	{
		int num = this.upperBound.cjlc();
		BigInteger bigInteger;
		do
		{
			bigInteger = new BigInteger(num, this.random);
		}
		while (bigInteger.cjlm() < 1 || bigInteger.CompareTo(this.upperBound) >= 0);
		return bigInteger;
	}

	private BigInteger upperBound;

	private RandomSource3 random;
}
