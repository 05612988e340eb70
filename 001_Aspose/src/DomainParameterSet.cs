/*
 * Holds six big-integer values next to the two passed to the PrimeGroupParameters base, and checks
 * each of the six as non-null and positive at construction. Equality and hashing cover the six
 * values plus the base's GetModulus and GetPrime.
 */
using Org.BouncyCastle.Math;
using System;

internal sealed class DomainParameterSet : PrimeGroupParameters
{
	private readonly BigInteger asqh;

	private readonly BigInteger asqi;

	private readonly BigInteger asqj;

	private readonly BigInteger asqk;

	private readonly BigInteger asql;

	private readonly BigInteger asqm;

	public DomainParameterSet(BigInteger q, BigInteger g, BigInteger j, BigInteger a, BigInteger y, BigInteger p, BigInteger x, BigInteger seed) : this(q, g, j, a, y, p, x, seed, false)
	{
	}

	/// <summary>
	/// Argument order matters: GetCurveA and GetCurveP go to the base, while GetCurveB, Gx, Gy, N,
	/// H and S become the six stored values in that order.
	/// </summary>
	public DomainParameterSet(ParameterSource parameters) : this(parameters.GetCurveA(), parameters.GetCurveB(), parameters.GetCurveP(), parameters.GetCurveGx(), parameters.GetCurveGy(), parameters.GetCurveN(), parameters.GetCurveH(), parameters.GetCurveS())
	{
	}

	/// <summary>
	/// Only the six stored values are checked here; q, j and forceCheck go to the base constructor
	/// without checks in this class.
	/// </summary>
	internal DomainParameterSet(BigInteger q, BigInteger g, BigInteger j, BigInteger a, BigInteger y, BigInteger p, BigInteger x, BigInteger seed, bool forceCheck) : base(true, q, j, forceCheck)
	{
		CheckPositive(g, StringTable.xjd(-301844401), StringTable.xjd(-301358241));
		CheckPositive(a, StringTable.xjd(-301225878), StringTable.xjd(-301844046));
		CheckPositive(y, StringTable.xjd(-301290584), StringTable.xjd(-301844052));
		CheckPositive(p, StringTable.xjd(-301844066), StringTable.xjd(-301844075));
		CheckPositive(x, StringTable.xjd(-301844090), StringTable.xjd(-301843971));
		CheckPositive(seed, StringTable.xjd(-301843986), StringTable.xjd(-301844005));
		asqh = g;
		asqi = a;
		asqj = y;
		asqk = p;
		asql = x;
		asqm = seed;
	}

	/// <summary>
	/// Getters return constructor arguments by position, not by name: GetQ gives g, GetJ a, GetSeed
	/// y, GetCofactor p, GetValidationBits x and GetOrder seed.
	/// </summary>
	public BigInteger GetQ()
	{
		return asqh;
	}

	public BigInteger GetJ()
	{
		return asqi;
	}

	public BigInteger GetSeed()
	{
		return asqj;
	}

	public BigInteger GetCofactor()
	{
		return asqk;
	}

	public BigInteger GetValidationBits()
	{
		return asql;
	}

	public BigInteger GetOrder()
	{
		return asqm;
	}

	public override bool Equals(object obj)
	{
		if (!(obj is DomainParameterSet other))
		{
			return false;
		}
		if (other.GetCofactor().Equals(GetCofactor()) && other.GetValidationBits().Equals(GetValidationBits()) && other.GetModulus().Equals(GetModulus()) && other.GetPrime().Equals(this.GetPrime()) && other.GetJ().Equals(GetJ()) && other.GetSeed().Equals(GetSeed()) && other.GetQ().Equals(GetQ()))
		{
			return other.GetOrder().Equals(GetOrder());
		}
		return false;
	}

	/// <summary>
	/// XOR of the same eight hashes that Equals compares, so equal objects hash alike.
	/// </summary>
	public override int GetHashCode()
	{
		return GetCofactor().GetHashCode() ^ GetValidationBits().GetHashCode() ^ GetModulus().GetHashCode() ^ this.GetPrime().GetHashCode() ^ GetJ().GetHashCode() ^ GetSeed().GetHashCode() ^ this.GetQ().GetHashCode() ^ GetOrder().GetHashCode();
	}

	/// <summary>
	/// Null throws ArgumentNullException naming the value; a cjlm() result of zero or below throws
	/// ArgumentException whose message ends with desc.
	/// </summary>
	private static void CheckPositive(BigInteger x, string name, string desc)
	{
		if (x == null)
		{
			throw new ArgumentNullException(name);
		}
		if (x.cjlm() <= 0)
		{
			throw new ArgumentException(StringTable.xjd(-301844018) + desc, name);
		}
	}
}
