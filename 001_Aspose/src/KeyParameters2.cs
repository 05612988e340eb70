/*
 * Extends elliptic-curve domain parameters with the object identifier that names them. The
 * constructors pass either the curve, base point, order, cofactor and seed, or an existing domain,
 * straight to the base class and only add the identifier.
 */
using System;
using Org.BouncyCastle.Math;

internal class KeyParameters2 : EcDomain2
{
	private readonly ObjectIdentifier identifier;

	public KeyParameters2(ObjectIdentifier identifier, EcDomain2 domain)
		: base(domain)
	{
		this.identifier = identifier;
	}

	public KeyParameters2(ObjectIdentifier identifier, DomainParameters6 domain)
		: base(domain)
	{
		this.identifier = identifier;
	}

	public KeyParameters2(ObjectIdentifier identifier, Curve curve, IPoint point, BigInteger order)
		: base(curve, point, order)
	{
		this.identifier = identifier;
	}

	public KeyParameters2(ObjectIdentifier identifier, Curve curve, IPoint point, BigInteger order, BigInteger cofactor)
		: base(curve, point, order, cofactor)
	{
		this.identifier = identifier;
	}

	public KeyParameters2(ObjectIdentifier identifier, Curve curve, IPoint point, BigInteger order, BigInteger cofactor, byte[] seed)
		: base(curve, point, order, cofactor, seed)
	{
		this.identifier = identifier;
	}

	public static KeyParameters2 FromParameters(ObjectIdentifier identifier)
	{
		if (identifier == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301849957));
		}
		// Resolves the identifier to its domain: null input throws ArgumentNullException, and an
		// identifier with no match throws ArgumentException.
		DomainParameters6 domain = ResourceFinder.FindShape(identifier) ?? throw new ArgumentException(StringTable.xjd(-301849968), StringTable.xjd(-301849882));
		return new KeyParameters2(identifier, domain);
	}

	public ObjectIdentifier Parameters()
	{
		return identifier;
	}

	public override SourceAdapter2 ToPrimitive()
	{
		// Only the identifier goes into the primitive form, so curve values given to the other
		// constructors are not passed to it.
		return new SourceAdapter2(this.Parameters());
	}
}
