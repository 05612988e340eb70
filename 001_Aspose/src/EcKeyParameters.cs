/*
 * Pairs an elliptic-curve domain with a random source and passes the bit length of the curve order
 * to the base; an object identifier is first resolved to its domain.
 */
using Org.BouncyCastle.Math;

internal sealed class EcKeyParameters : RecordBase3
{
	private readonly EcDomain2 domain;

	public EcKeyParameters(EcDomain2 key, RandomSource3 random)
		: base(random, key.GetOrder().GetBitLength())
	{
		domain = key;
	}

	public EcKeyParameters(ObjectIdentifier key, RandomSource3 random)
		: this(KeyParameters2.FromParameters(key), random)
	{
	}

	public EcDomain2 GetSource()
	{
		return domain;
	}

	public ObjectIdentifier GetSourceAsHyd()
	{
		// Null when the domain is not a KeyParameters2.
		return (domain as KeyParameters2)?.Parameters();
	}
}
