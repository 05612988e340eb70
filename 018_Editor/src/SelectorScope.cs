/*
 * Immutable holder of a strictness flag and two public keys. The constructor rejects a null for
 * either key, so GetPrimary and GetSecondary never return null, and each getter returns its stored
 * value.
 */
using System;

internal sealed class SelectorScope
{
	public SelectorScope(bool isStrict, PublicKey primary, PublicKey secondary)
	{
		if (primary == null)
		{
			throw new System.ArgumentNullException(StringResolver.Resolve(-1069082225));
		}
		if (secondary == null)
		{
			throw new System.ArgumentNullException(StringResolver.Resolve(-1069082215));
		}
		this.isStrict = isStrict;
		this.primary = primary;
		this.secondary = secondary;
	}

	public bool IsStrict()
	{
		return isStrict;
	}

	public PublicKey GetPrimary()
	{
		return primary;
	}

	public PublicKey GetSecondary()
	{
		return secondary;
	}

	private readonly bool isStrict;

	private readonly PublicKey primary;

	private readonly PublicKey secondary;
}
