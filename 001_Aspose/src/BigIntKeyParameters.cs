/// <summary>
/// Stores a BouncyCastle BigInteger key value alongside DSA parameters passed to the base with a
/// true flag. Two instances are equal only when their integers match and the base source comparison
/// agrees.
/// </summary>
internal sealed class BigIntKeyParameters : KeyedSource
{
	private readonly Org.BouncyCastle.Math.BigInteger value;

	public BigIntKeyParameters(Org.BouncyCastle.Math.BigInteger keyValue, DsaParameters parameters)
		: base(true, parameters)
	{
		value = keyValue;
	}

	public BigIntKeyParameters(Org.BouncyCastle.Math.BigInteger keyValue, DsaParameters parameters, ObjectIdentifier identifier)
		: base(true, parameters, identifier)
	{
		value = keyValue;
	}

	public Org.BouncyCastle.Math.BigInteger GetValue()
	{
		return value;
	}

	public override bool Equals(object obj)
	{
		if (obj == (object)this)
		{
			return true;
		}
		BigIntKeyParameters other = obj as BigIntKeyParameters;
		if (other == null)
		{
			return false;
		}
		return IsEqualTo(other);
	}

	protected bool IsEqualTo(BigIntKeyParameters other)
	{
		return value.Equals(other.value) && MatchesSource(other);
	}

	public override int GetHashCode()
	{
		// XOR of both hashes, so instances that Equals treats as equal get the same hash.
		return value.GetHashCode() ^ base.GetHashCode();
	}
}
