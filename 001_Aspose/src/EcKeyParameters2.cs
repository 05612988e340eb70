/*
 * Holds two EcDomain values and a NamedReference. The constructor rejects null domains and checks
 * that all three share the domain returned by bhky(), and the getters return them unchanged.
 */
using System;

internal sealed class EcKeyParameters2 : CipherParameters
{
	public EcKeyParameters2(EcDomain source, EcDomain target) : this(source, target, null)
	{
	}

	public EcKeyParameters2(EcDomain source, EcDomain target, NamedReference reference)
	{
		if (source == null)
		{
			throw new ArgumentNullException(" glyphString");
		}
		if (target == null)
		{
			throw new ArgumentNullException(" logString");
		}
		EcDomain2 domain = source.bhky();
		if (!domain.Equals(target.bhky()))
		{
			throw new ArgumentException(" glyphString and logString must created by same font.");
		}
		// When no reference is supplied, one is derived from domain.atjb() and the target's key
		// value through SecureRandomSource.Multiply and bound to the same domain. The domain check
		// therefore applies only to a caller-supplied reference.
		if (reference == null)
		{
			reference = new NamedReference(new SecureRandomSource().Multiply(domain.atjb(), target.GetKeyValue()), domain);
		}
		else if (!domain.Equals(reference.bhky()))
		{
			throw new ArgumentException(" glyphString and glyphInfoGlyphString must created by same font.");
		}
		this.source = source;
		this.target = target;
		this.reference = reference;
	}

	public EcDomain GetSourceSpace()
	{
		return this.source;
	}

	public EcDomain GetTargetSpace()
	{
		return this.target;
	}

	public NamedReference GetTransform()
	{
		return this.reference;
	}

	private readonly EcDomain source;

	private readonly EcDomain target;

	private readonly NamedReference reference;
}
