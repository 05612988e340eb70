/*
 * Immutable holder for two BouncyCastle BigInteger values, set once in the constructor and read
 * back through GetFirst and GetSecond.
 */
using Org.BouncyCastle.Math;

internal sealed class BigIntegerPair
{
	private readonly BigInteger first;

	private readonly BigInteger second;

	public BigIntegerPair(BigInteger first, BigInteger second)
	{
		this.first = first;
		this.second = second;
	}

	public BigInteger GetSecond()
	{
		return second;
	}

	public BigInteger GetFirst()
	{
		return first;
	}
}
