/*
 * Collects values into an ExtensionSet through chained calls, with each Add returning the same
 * builder, and wraps the result in a PublicKeyWrapper when Build is called.
 */
using Org.BouncyCastle.Math;

internal sealed class ExtensionsBuilder
{
	private readonly ExtensionSet extensions = new ExtensionSet();

	public ExtensionsBuilder Add(FlagOperand c)
	{
		// A FlagOperand is first converted by EcPointEncoder.lbg and then takes the same
		// null-skipping path as any other ValueWrapper.
		return AddExtension(EcPointEncoder.lbg(c));
	}

	public ExtensionsBuilder Add(ValueWrapper c)
	{
		return AddExtension(c);
	}

	public ExtensionsBuilder AddExtension(ValueWrapper c)
	{
		if (c != null)
		{
			extensions.bgfe(c);
		}
		return this;
	}

	public ExtensionsBuilder Add(ConfigDefaults c)
	{
		if (c != null)
		{
			extensions.bgfd(c);
		}
		return this;
	}

	public ExtensionsBuilder Add(BigInteger c)
	{
		// A null BigInteger is skipped. Otherwise it is wrapped in an Asn1Integer and stored
		// through bgfd, the same call the ConfigDefaults overload uses.
		if (c != null)
		{
			extensions.bgfd(new Asn1Integer(c));
		}
		return this;
	}

	public ExtensionsBuilder AddExtension(ConfigDefaults c)
	{
		if (c != null)
		{
			extensions.bgfe(c);
		}
		return this;
	}

	public PublicKeyWrapper Build()
	{
		return new PublicKeyWrapper(new AlgorithmIdentifier2(extensions.bgfd()));
	}
}
