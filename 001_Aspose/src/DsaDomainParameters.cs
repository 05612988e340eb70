/*
 * Immutable pair of large integers p and q with an int counter, used as cipher parameters. Both
 * integers must be non-null. Equality compares all three values, and the hash combines the same
 * three, so equal instances always hash alike.
 */
using System;

using Org.BouncyCastle.Math;

internal sealed class DsaDomainParameters : CipherParameters
{
	private readonly BigInteger p;

	private readonly BigInteger q;

	private readonly int counter;

	/// <summary>
	/// The counter defaults to 0.
	/// </summary>
	public DsaDomainParameters(BigInteger p, BigInteger q)
		: this(p, q, 0)
	{
	}

	public DsaDomainParameters(BigInteger p, BigInteger q, int counter)
	{
		if (p == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301850508));
		}
		if (q == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301850527));
		}
		this.p = p;
		this.q = q;
		this.counter = counter;
	}

	public BigInteger GetP()
	{
		return p;
	}

	public BigInteger GetQ()
	{
		return q;
	}

	public int GetCounter()
	{
		return counter;
	}

	public override bool Equals(object obj)
	{
		// Same reference is equal; anything that is not this type is unequal.
		if (obj == this)
		{
			return true;
		}
		DsaDomainParameters other = obj as DsaDomainParameters;
		if (other == null)
		{
			return false;
		}
		return EqualsParameters(other);
	}

	protected bool EqualsParameters(DsaDomainParameters other)
	{
		if (p.Equals(other.p) && q.Equals(other.q))
		{
			return counter == other.counter;
		}
		return false;
	}

	public override int GetHashCode()
	{
		// XOR of the three parts; swapping p and q gives the same hash even though Equals would be
		// false.
		return p.GetHashCode() ^ q.GetHashCode() ^ counter;
	}
}
