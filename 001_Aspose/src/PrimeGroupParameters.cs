/// <summary>
/// Holds a prime and a modulus as BouncyCastle BigInteger values, with a flag passed on to
/// FlagOperand. The constructor rejects null values and values whose cjlm() is not positive. When
/// the flag is false, it also rejects a modulus whose cjli() is even. The prime then goes through
/// CheckPrime, and the public constructor and the public CheckPrime always run it untrusted.
/// </summary>
internal class PrimeGroupParameters : FlagOperand
{
	private readonly Org.BouncyCastle.Math.BigInteger prime;
	private readonly Org.BouncyCastle.Math.BigInteger modulus;
	public PrimeGroupParameters(bool flag, Org.BouncyCastle.Math.BigInteger primeValue, Org.BouncyCastle.Math.BigInteger modulusValue)
		: this(flag, primeValue, modulusValue, false)
	{
	}
	internal PrimeGroupParameters(bool flag, Org.BouncyCastle.Math.BigInteger primeValue, Org.BouncyCastle.Math.BigInteger modulusValue, bool trusted)
		: base(flag)
	{
		if (primeValue == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301843599));
		}
		if (modulusValue == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301843602));
		}
		if (primeValue.cjlm() <= 0)
		{
			throw new System.ArgumentException(StringTable.xjd(-301741970), StringTable.xjd(-301843621));
		}
		if (modulusValue.cjlm() <= 0)
		{
			throw new System.ArgumentException(StringTable.xjd(-301843632), StringTable.xjd(-301844303));
		}
		if (!flag && (modulusValue.cjli() & 1) == 0)
		{
			throw new System.ArgumentException(StringTable.xjd(-301844306), StringTable.xjd(-301844339));
		}
		prime = CheckPrime(primeValue, trusted);
		modulus = modulusValue;
	}
	public static Org.BouncyCastle.Math.BigInteger CheckPrime(Org.BouncyCastle.Math.BigInteger value)
	{
		return CheckPrime(value, false);
	}
	public Org.BouncyCastle.Math.BigInteger GetPrime()
	{
		return prime;
	}
	public Org.BouncyCastle.Math.BigInteger GetModulus()
	{
		return modulus;
	}
	/// <summary>
	/// Equality requires the same flag, prime and modulus; null or a different type compares
	/// unequal.
	/// </summary>
	public override bool Equals(object obj)
	{
		PrimeGroupParameters other = obj as PrimeGroupParameters;
		return other != null && GetFlag() == other.GetFlag() && this.GetPrime().Equals(other.GetPrime()) && GetModulus().Equals(other.GetModulus());
	}
	public override int GetHashCode()
	{
		return GetFlag().GetHashCode() ^ this.GetPrime().GetHashCode() ^ this.GetPrime().GetHashCode();
	}
	/// <summary>
	/// Maps a size to an iteration count that falls as the size grows: below 512 gives 50, below
	/// 1024 gives 7, below 1536 gives 4, and 1536 or more gives 3.
	/// </summary>
	private static int GetCertainty(int bits)
	{
		if (bits < 1536)
		{
			if (bits < 1024)
			{
				if (bits < 512)
				{
					return 50;
				}
				return 7;
			}
			return 4;
		}
		return 3;
	}
	private static Org.BouncyCastle.Math.BigInteger CheckPrime(Org.BouncyCastle.Math.BigInteger value, bool trusted)
	{
		// Passing trusted skips every check. Otherwise cjlh(0) must hold, and when
		// CipherModes.blcm(CipherModes.blcd, false) returns true the value is accepted without the
		// size, bntr and primality checks.
		if (!trusted)
		{
			if (!value.cjlh(0))
			{
				throw new System.ArgumentException(StringTable.xjd(-301844230), StringTable.xjd(-301844256));
			}
			if (CipherModes.blcm(CipherModes.blcd, false))
			{
				return value;
			}
			// The bit limit comes from CipherModes.blcm with 16384 as its second argument; a value
			// whose cjlc() exceeds it is rejected.
			int maxBits = CipherModes.blcm(CipherModes.blcf, 16384);
			if (value.cjlc() > maxBits)
			{
				throw new System.ArgumentException(StringTable.xjd(-301844259), StringTable.xjd(-301844418));
			}
			if (BigIntegerGenerator.bntr(value))
			{
				throw new System.ArgumentException(StringTable.xjd(-301844437), StringTable.xjd(-301844480));
			}
			// The count is based on half of cjlc(): 2048 gives 1024 and so 4. blcm may replace it,
			// and a result of 0 or less skips the PrimalityTester run.
			int certainty = GetCertainty(value.cjlc() / 2);
			int iterations = CipherModes.blcm(CipherModes.blce, certainty);
			if (iterations > 0 && !PrimalityTester.bmsv(value, QueryFactory.Create(), iterations).bmtc())
			{
				throw new System.ArgumentException(StringTable.xjd(-301844355), StringTable.xjd(-301844398));
			}
		}
		return value;
	}
}
