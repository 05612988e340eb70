/*
 * Holds a required BigInteger value together with the parameters passed to its base class, and
 * defines equality and hashing over both the value and the base state.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class BigIntegerKey : btj
{
	public BigIntegerKey(BigInteger value, iht parameters) : base(false, parameters)
	{
		if (value == null)
		{
			throw new ArgumentNullException("d");
		}
		this.value = value;
	}

	public BigInteger GetValue()
	{
		return this.value;
	}

	public override bool Equals(object obj)
	{
		if (obj == this)
		{
			return true;
		}
		BigIntegerKey other = obj as BigIntegerKey;
		return other != null && this.IsEqualTo(other);
	}

	protected bool IsEqualTo(BigIntegerKey other)
	{
		// Two keys are equal only when their values match and base.abxf also accepts the other
		// key.
		return this.value.Equals(other.value) && base.abxf(other);
	}

	public override int GetHashCode()
	{
		return this.value.GetHashCode() ^ base.GetHashCode();
	}

	private readonly BigInteger value;
}
