/*
 * Immutable holder of three required big integers p, q and g plus an optional validation key, with
 * value equality over the three integers.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class DsaParameters2 : CipherParameters
{
	private readonly BigInteger p;

	private readonly BigInteger q;

	private readonly BigInteger g;

	private readonly ByteKey validation;

	public DsaParameters2(BigInteger p, BigInteger q, BigInteger g)
		: this(p, q, g, null)
	{
	}

	/// <summary>
	/// Rejects a null p, q or g with ArgumentNullException; validation may be null, which is what
	/// the three-argument overload passes.
	/// </summary>
	public DsaParameters2(BigInteger p, BigInteger q, BigInteger g, ByteKey validation)
	{
		if (p == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301846678));
		}
		if (q == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301846681));
		}
		if (g == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301846692));
		}
		this.p = p;
		this.q = q;
		this.g = g;
		this.validation = validation;
	}

	public BigInteger GetP()
	{
		return p;
	}

	public BigInteger GetQ()
	{
		return q;
	}

	public BigInteger GetG()
	{
		return g;
	}

	public ByteKey GetValidation()
	{
		return validation;
	}

	public override bool Equals(object obj)
	{
		if (obj == this)
		{
			return true;
		}
		DsaParameters2 other = obj as DsaParameters2;
		if (other == null)
		{
			return false;
		}
		return IsEqualTo(other);
	}

	/// <summary>
	/// Compares only p, q and g, so two instances that differ only in validation are equal.
	/// </summary>
	protected bool IsEqualTo(DsaParameters2 other)
	{
		if (p.Equals(other.p) && q.Equals(other.q))
		{
			return g.Equals(other.g);
		}
		return false;
	}

	public override int GetHashCode()
	{
		// XOR of the three hashes stays consistent with Equals because it also ignores validation.
		return p.GetHashCode() ^ q.GetHashCode() ^ g.GetHashCode();
	}
}
