/*
 * Pairs cipher parameters with a random source; both are required, and a null for either throws
 * ArgumentNullException.
 */
using Org.BouncyCastle.Security;
using System;

internal sealed class CipherAlgorithm : CipherParameters
{
	private readonly CipherParameters inner;

	private readonly RandomSource3 random;

	/// <summary>
	/// Takes its random source from QueryFactory.Create().
	/// </summary>
	public CipherAlgorithm(CipherParameters inner)
		: this(inner, QueryFactory.Create())
	{
	}

	public CipherAlgorithm(CipherParameters inner, RandomSource3 random)
	{
		this.inner = inner ?? throw new ArgumentNullException(StringTable.xjd(-301843473));
		this.random = random ?? throw new ArgumentNullException(StringTable.xjd(-301843484));
	}

	public CipherParameters GetInner()
	{
		return inner;
	}

	public RandomSource3 GetProvider()
	{
		return random;
	}
}
