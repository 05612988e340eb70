/*
 * Draws random BigInteger values for a prime group. Initialize unpacks the parameters and wraps
 * the random source. GenerateK then samples until a candidate passes both of its checks.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class DsaNonceGenerator
{
	private PrimeGroupParameters parameters;
	private RandomSource3 random;

	public DsaNonceGenerator()
	{
	}

	public void Initialize(CipherParameters param)
	{
		RandomSource3 source;
		this.parameters = (PrimeGroupParameters)(object)KeyConverter2.akhe(param, out source);
		this.random = QueryFactory.Create(source);
		// The parameters are already stored when this throws, so a later GenerateK call does not
		// hit the null check.
		if (this.parameters.axvq())
		{
			throw new ArgumentException("lower limit >= upper limit in DHValidationParameters");
		}
	}

	public BigInteger GenerateK()
	{
		if (this.parameters == null)
		{
				throw new InvalidOperationException("initialise() must be called before generate()");
		}

			BigInteger bigintegerP = this.parameters.GetPrime();
			// The size argument passed to RandomBigInteger is what cjlc() returns for the prime,
			// minus one.
			int i = bigintegerP.cjlc() - 1;
			BigInteger biginteger;

			// The loop has no bound. It keeps a candidate only when it is at least BigInteger.cjkd
			// and AreCoprime accepts it together with the prime.
			for(;;)
			{
				biginteger = BigIntegerGenerator.RandomBigInteger(i, this.random);
				if(biginteger.CompareTo(BigInteger.cjkd) >= 0)
				{
					if (BigIntegerGenerator.AreCoprime(bigintegerP, biginteger))
					{
						break;
					}
				}
			}

			return biginteger;
	}
}
