/*
 * Holds a digest name and parameters through NamedItemBase, plus the value that bhky().atja makes
 * from n; "SHA-1" is passed as the digest name when none is given. Two instances are equal when
 * their stored values match and bhkx agrees. The hash combines the value's hash with the base
 * hash.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class EcDomain : NamedItemBase
{
	private readonly BigInteger keyValue;

	public EcDomain(BigInteger n, EcDomain2 parameters)
		: this("SHA-1", n, parameters)
	{
	}

	/// <param name="digestName">Digest name.</param>
	/// <param name="n">n value.</param>
	/// <param name="parameters">Additional signature parameters.</param>
	public EcDomain(string digestName, BigInteger n, EcDomain2 parameters)
		: base(digestName, true, parameters)
	{
		keyValue = bhky().atja(n);
	}

	/// <param name="digestName">Digest name.</param>
	/// <param name="n">n value.</param>
	/// <param name="parameters">Additional signature parameters.</param>
	public EcDomain(string digestName, BigInteger n, ObjectIdentifier parameters)
		: base(digestName, true, parameters)
	{
		keyValue = bhky().atja(n);
	}

	/// <returns>n value.</returns>
	public BigInteger GetKeyValue()
	{
		return keyValue;
	}

	public override bool Equals(object obj)
	{
		// Null, or an object of any other type, is never equal.
		if (!(obj is EcDomain))
		{
			return false;
		}
		return SameKeyAs((EcDomain)obj);
	}

	protected bool SameKeyAs(EcDomain o)
	{
		if (keyValue.Equals(o.keyValue))
		{
			return this.bhkx(o);
		}
		return false;
	}

	public override int GetHashCode()
	{
		return keyValue.GetHashCode() ^ base.GetHashCode();
	}
}
